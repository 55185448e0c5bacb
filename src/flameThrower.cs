using UnityEngine;

/// <summary>
/// Showcase flamethrower; flames run while F is held and once on first view.
/// </summary>
public class flameThrower : MonoBehaviour {
	AudioSource audio;
	public AudioClip FiringSound;
	public bool hasSound;
	public AudioClip stopfiringSound;
	bool didFire;
	public bool rotating;
	Animator anim;
	public ParticleSystem flames;//flame pefab
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		anim = gameObject.GetComponent<Animator> ();
	}
	public void shootFire(){
	if(WeaponsController.instance.atFlame){
			if(hasSound){	
				audio.clip = FiringSound;
				audio.loop = true;
				audio.Play ();
			}		
			// Looping sound, emission and the Firing flag are switched together here and undone
			// together in stopShootingFire.
			flames.enableEmission = true; 
			anim.SetBool ("Firing", true);
		}
	}
	public void stopShootingFire(){
		if(WeaponsController.instance.atFlame){
			if(hasSound){
				audio.Stop ();
				audio.loop = false;
				// The stop clip plays once because loop is cleared first.
				audio.clip = stopfiringSound;
				audio.Play ();
				}
			flames.enableEmission = false; 
			anim.SetBool ("Firing", false);
		}
	}
	public void rotate(){
		rotating = true;
	}
	// Update is called once per frame
	void Update () {
		if(rotating){//spins as it moves away.
			float speed=60.0F;
			transform.Rotate(Vector3.up * speed * Time.deltaTime);
			if(!WeaponsController.instance.atFlame)
				rotating=false;
		}
		// The first-view demo turns flames on without a matching stop here; they stay on until
		// stopShootingFire runs.
		if(WeaponsController.instance.atFlame && !didFire){//animations on first frame on weapons screen
			didFire = true;
			if(hasSound){	
				audio.clip = FiringSound;
				audio.loop = true;
				audio.Play ();
				}	
			flames.enableEmission = true; 
			anim.SetTrigger("DemoFire");
		}
		if(Input.GetKeyDown("f") && WeaponsController.instance.atFlame){//firing button press
			shootFire();
		}
		if(Input.GetKeyUp("f") && WeaponsController.instance.atFlame){//firing button released
			stopShootingFire();
		}
		RaycastHit hit;
		// Drag turns only while the cursor ray hits a collider, yaw only, 10 degrees per axis
		// unit.
		if(WeaponsController.instance.atFlame && Input.GetMouseButton(0) ){ //handles changing of the position of the weapon towards the center and band edges.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				var rotX = Input.GetAxis ("Mouse X") * -1;
				var rotY = Input.GetAxis ("Mouse Y") * -1;
				float turnSpeed = 10;
				transform.rotation *= Quaternion.AngleAxis(rotX * turnSpeed, Vector3.up);
			}
		}
	}
}
