using UnityEngine;
using System.Collections;

/// <summary>
/// One showcase weapon; fires once when its screen is first reached, again on each F press, and
/// turns under a mouse drag while atCannon is set.
/// </summary>
public class Cannon : MonoBehaviour {
	public static Cannon instance;
	private Animator anim;
	public ParticleSystem grenadeSmoke;
	public GameObject cannonFlash;
	AudioSource audio;
	public bool hasSound;
	public AudioClip FiringSound;
	public bool didFire;
	public bool rotating;
	// Use this for initialization
	void Awake(){
		anim = gameObject.GetComponent<Animator> ();
		instance=this;
		audio = GetComponent<AudioSource> ();
	}
	void Start () {
	
	}
	public void FireGrenade(){
		if(WeaponsController.instance.atCannon)
			StartCoroutine (iFireGrenade ());
	}
	/// <summary>
	/// didFire is set before the first yield, so Update sees it the very next frame and the
	/// first-view shot is not repeated.
	/// </summary>
	IEnumerator iFireGrenade(){
		didFire = true;
		anim.SetTrigger ("Fire");
		cannonFlash.gameObject.SetActive (true);
		if (hasSound) {
						audio.Play ();
				}
		yield return new WaitForSeconds (0.2f);
		cannonFlash.gameObject.SetActive (false);
		grenadeSmoke.enableEmission = true;
		yield return new WaitForSeconds (1f);
		grenadeSmoke.enableEmission = false;
		// Spinning only starts after the 1.2 s flash-and-smoke sequence and stops once atCannon
		// clears.
		rotating = true;
	}
	// Update is called once per frame
	void Update () {
		if(rotating){ //spins as it moves away.
			float speed=60.0F;
			transform.Rotate(Vector3.up * speed * Time.deltaTime);
			if(!WeaponsController.instance.atCannon)
				rotating=false;
		}
		if(WeaponsController.instance.atCannon && !didFire){ //animations on first frame on weapons screen
			FireGrenade();
		}
		if(Input.GetKeyDown("f") && WeaponsController.instance.atCannon){ //firing button press
			FireGrenade();
		}
		RaycastHit hit;
		// The drag only turns the weapon while the cursor ray hits a collider; only horizontal
		// mouse movement is applied, 10 degrees per axis unit, about the Y axis.
		if(WeaponsController.instance.atCannon && Input.GetMouseButton(0) ){ //handles changing of the position of the weapon towards the center and band edges.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			var rotX = Input.GetAxis ("Mouse X") * -1;
			var rotY = Input.GetAxis ("Mouse Y") * -1;
			float turnSpeed = 10;
			transform.rotation *= Quaternion.AngleAxis(rotX * turnSpeed, Vector3.up);
			}
		}
	}
}
