using UnityEngine;

/// <summary>
/// Lightning weapon: demo on first view, fires while F is held.
/// </summary>
public class simpleFireLightning : MonoBehaviour {
	public Animator firingAnimation;//the animation you see visually
	public Animator ThisAnim;
	public AudioClip FiringSound;
	public AudioClip stopfiringSound;
	public AudioSource audio;
	bool didFire;
	public bool hasSound;
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Starts looping sound and both Firing flags only while atLightning is set.
	/// </summary>
	public void fireLightning(){//below just starts sounds and starts firing animation
		if(WeaponsController.instance.atLightning){
			ThisAnim.SetBool ("Firing", true);
			firingAnimation.SetBool ("Firing", true);
			if(hasSound){	
				audio.clip = FiringSound;
				audio.loop = true;
				audio.Play ();
			}
		}
	}
	/// <summary>
	/// No screen check, so it also clears the flags when called from other screens.
	/// </summary>
	public void stopLightning(){//stop the firing animation and sound.
		if(hasSound){
			audio.Stop ();
			audio.loop = false;
			audio.clip = stopfiringSound;
			audio.Play ();
		}
		ThisAnim.SetBool ("Firing", false);
		firingAnimation.SetBool ("Firing", false);
	}
	// Update is called once per frame
	void Update () {
		// The demo loop keeps playing until stopLightning runs, since nothing here turns it off.
		if(WeaponsController.instance.atLightning && !didFire){//animations on first frame on weapons screen
			didFire = true;
			if(hasSound){	
				audio.clip = FiringSound;
				audio.loop = true;
				audio.Play ();
			}
			ThisAnim.SetTrigger("DemoFire");
		}
		RaycastHit hit;
		// Drag turns only while the cursor ray hits a collider, yaw only, 10 degrees per axis
		// unit.
		if(WeaponsController.instance.atLightning && Input.GetMouseButton(0) ){ //handles changing of the position of the weapon towards the center and band edges.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				var rotX = Input.GetAxis ("Mouse X") * -1;
				var rotY = Input.GetAxis ("Mouse Y") * -1;
				float turnSpeed = 10;
				transform.rotation *= Quaternion.AngleAxis(rotX * turnSpeed, Vector3.up);
			}
		}
		// Press starts firing; release swaps to the one-shot stop clip.
		if(Input.GetKeyDown("f") && WeaponsController.instance.atLightning){//trigger fire button
			fireLightning();
		}
		if(Input.GetKeyUp("f") && WeaponsController.instance.atLightning){//toggle stop button.
			stopLightning();
		}

	}
}
