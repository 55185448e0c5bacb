using UnityEngine;
using System.Collections;

/// <summary>
/// Laser turret: one demo when first shown, then one shot per F press.
/// </summary>
public class simpleFireLaser : MonoBehaviour {
	public Animator firingAnimation;//the animation you see visually
	public Animator ThisAnim;
	public AudioClip FiringSound;
	public AudioClip stopfiringSound;
	public AudioSource audio;
	bool didFire;
	public bool hasSound;
	public bool rotating;
	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// The clip is set without changing loop, so it repeats if the demo left loop on.
	/// </summary>
	public void fireLaser(){//triggers the firing anim - laser license station
		if(WeaponsController.instance.atLaser){
			firingAnimation.SetTrigger("Fire");
			if(hasSound){	
				audio.clip = FiringSound;
				audio.Play ();
			}
		}
	}
	public void stopFiring(){//Stops audio
		audio.Stop ();

	}
	/// <summary>
	/// didFire is set before the first yield, so Update starts this only once.
	/// </summary>
	IEnumerator demoFire(){
		ThisAnim.SetTrigger("DemoFire");
		didFire = true;
		yield return new WaitForSeconds(0.5f);
		if(hasSound){	
			audio.clip = FiringSound;
			audio.loop = true;
			audio.Play ();
		}
		yield return new WaitForSeconds(2f);
		// Clearing loop lets the current clip finish rather than cutting it off; spinning starts
		// 2.5 s after the demo.
		audio.loop = false;
		rotating = true;
	}
	// Update is called once per frame
	void Update () {
		if(rotating){//spins as it moves away.
			float speed=60.0F;
			transform.Rotate(Vector3.up * speed * Time.deltaTime);
			if(!WeaponsController.instance.atLaser)
				rotating=false;
		}
		if(WeaponsController.instance.atLaser && !didFire){//animations on first frame on weapons screen
			StartCoroutine(demoFire());
		}
		if(Input.GetKeyDown("f") && WeaponsController.instance.atLaser){//firing button press
			fireLaser();
		}
		RaycastHit hit;
		// Drag turns only while the cursor ray hits a collider, yaw only, 10 degrees per axis
		// unit.
		if(WeaponsController.instance.atLaser && Input.GetMouseButton(0) ){ //handles changing of the position of the weapon towards the center and band edges.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				var rotX = Input.GetAxis ("Mouse X") * -1;
				var rotY = Input.GetAxis ("Mouse Y") * -1;
				float turnSpeed = 10;
				transform.rotation *= Quaternion.AngleAxis(rotX * turnSpeed, Vector3.up);
			}
		}
	}
}
