using UnityEngine;

/// <summary>
/// Guardian turret: demo on first view, fires while F is held, and patrols while its screen shows.
/// </summary>
public class simpleFireGuardian : MonoBehaviour {
	public Animator firingAnimation;
	public Animator ThisAnim;
	public AudioClip FiringSound;
	public AudioClip stopfiringSound;
	AudioSource audio;
	bool didFire;
	public bool hasSound;
	public bool rotating;
	// Use this for initialization
	void Start () {
		ThisAnim = gameObject.GetComponent<Animator> ();
		audio = GetComponent<AudioSource>();
	}
	public void fireGuardian(){
		if(WeaponsController.instance.atGuardian){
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
	/// Only the sound is gated by atGuardian; the Firing flags are always cleared.
	/// </summary>
	public void stopFiringGuardian(){
		if(hasSound){
		if(WeaponsController.instance.atGuardian){
			audio.Stop ();
			audio.loop = false;
			audio.clip = stopfiringSound;
			audio.Play ();
		}
		}
		ThisAnim.SetBool ("Firing", false);
		firingAnimation.SetBool ("Firing", false);
	}
	public void rotate(){
		rotating = true;
	}
	// Update is called once per frame
	void Update () {
		if(rotating){//spins as it moves away.
			float speed=60.0F;
			transform.Rotate(Vector3.up * speed * Time.deltaTime);
			if(!WeaponsController.instance.atGuardian)
				rotating=false;
		}
		// didFire is never reset, so the demo plays only once per object lifetime.
		if(WeaponsController.instance.atGuardian && !didFire){//animations on first frame on weapons screen
			ThisAnim.SetTrigger ("DemoFire");
			didFire = true;
		}
		RaycastHit hit;
		// Drag turns only while the cursor ray hits a collider, yaw only, 10 degrees per axis
		// unit.
		if(WeaponsController.instance.atGuardian && Input.GetMouseButton(0) ){ //handles changing of the position of the weapon towards the center and band edges.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				var rotX = Input.GetAxis ("Mouse X") * -1;
				var rotY = Input.GetAxis ("Mouse Y") * -1;
				float turnSpeed = 10;
				transform.rotation *= Quaternion.AngleAxis(rotX * turnSpeed, Vector3.up);
			}
		}		if(Input.GetKeyDown("f") && WeaponsController.instance.atGuardian){//firing button press
			fireGuardian();
		}
		if(Input.GetKeyUp("f") && WeaponsController.instance.atGuardian){//firing button released
			stopFiringGuardian();
		}
		// Patrol starts only after the demo has been triggered and stops whenever the screen is
		// left.
		if(WeaponsController.instance.atGuardian && didFire){
			ThisAnim.SetBool ("Patrol", true);
		}
		if(!WeaponsController.instance.atGuardian){
			ThisAnim.SetBool ("Patrol", false);
		}
	}
}
