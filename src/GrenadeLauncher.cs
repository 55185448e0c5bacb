using UnityEngine;
using System.Collections;

/// <summary>
/// Showcase grenade launcher; on first view it spins and fires twice, one second apart.
/// </summary>
public class GrenadeLauncher : MonoBehaviour {
	public static GrenadeLauncher instance;
	private Animator anim;
	public ParticleSystem grenadeSmoke;
	public GameObject grenadeFlash;
	AudioSource audio;
	bool didFire;
	public bool hasSound;
	public AudioClip FiringSound;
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
		if(WeaponsController.instance.atGrenade)
			StartCoroutine (iFireGrenade ());
	}
	/// <summary>
	/// Flash for 0.2 s, then smoke for 1 s; a second call while running starts an overlapping
	/// sequence.
	/// </summary>
	IEnumerator iFireGrenade(){
		didFire = true;
		anim.SetTrigger ("Fire");
		grenadeFlash.gameObject.SetActive (true);
		if (hasSound) {
						audio.Play ();
				}
		yield return new WaitForSeconds (0.2f);
		grenadeFlash.gameObject.SetActive (false);
		grenadeSmoke.enableEmission = true;
		yield return new WaitForSeconds (1f);
		grenadeSmoke.enableEmission = false;
	}
	/// <summary>
	/// Each shot goes through FireGrenade, so the second one is skipped if atGrenade cleared during
	/// the one-second wait.
	/// </summary>
	IEnumerator iFireGrenadeDemo(){
		FireGrenade ();
		yield return new WaitForSeconds (1f);
		FireGrenade ();
	}
	// Update is called once per frame
	void Update () {
		// didFire is set before the coroutine starts so this block runs only once per object
		// lifetime.
		if(WeaponsController.instance.atGrenade && !didFire ){//animations on first frame on weapons screen
			rotating=true;
			didFire=true;
			StartCoroutine(iFireGrenadeDemo());
		}
		if(rotating){//spins as it moves away.
			float speed=60.0F;
			transform.Rotate(Vector3.up * speed * Time.deltaTime);
			if(!WeaponsController.instance.atGrenade)
				rotating=false;
		}
		if(Input.GetKeyDown("f") && WeaponsController.instance.atGrenade){//firing button press
			FireGrenade();
		}
		RaycastHit hit;
		if(WeaponsController.instance.atGrenade && Input.GetMouseButton(0) ){ //handles changing of the position of the weapon towards the center and band edges.
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				var rotX = Input.GetAxis ("Mouse X") * -1;
				var rotY = Input.GetAxis ("Mouse Y") * -1;
				float turnSpeed = 10;
				transform.rotation *= Quaternion.AngleAxis(rotX * turnSpeed, Vector3.up);
			}
		}
	}
}
