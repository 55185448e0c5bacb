/*
 * Fires the gatling while WeaponsController marks its screen: pressing F calls fireGuardian, which
 * sets "Firing" on both Animators and loops the fire clip, and releasing F calls
 * stopFiringGuardian, which clears it and plays the stop clip once; Update also disables audio
 * while paused.
 */
using UnityEngine;

public class simpleFireGatling : MonoBehaviour {
	public Animator firingAnimation;
	public Animator ThisAnim;
	public AudioClip FiringSound;
	public AudioClip stopfiringSound;
	AudioSource audio;
	public bool hasSound;
	public bool didFire;
	public bool rotating;
	// Use this for initialization
	void Start () {
		ThisAnim = gameObject.GetComponent<Animator> ();
		audio = GetComponent<AudioSource>();
		didFire = false;
	}
	public void fireGuardian(){
		if(WeaponsController.instance.atGatling){
			ThisAnim.SetBool ("Firing", true);
			firingAnimation.SetBool ("Firing", true);
			if(hasSound){	
				audio.clip = FiringSound;
				audio.loop = true;
				audio.Play ();
			}
		}
	}
	public void rotate(){
		rotating = true;
	}
	public void stopFiringGuardian(){
		if(WeaponsController.instance.atGatling){
			if(hasSound){
				audio.Stop ();
				audio.loop = false;
				audio.clip = stopfiringSound;
				audio.Play ();
			}
			ThisAnim.SetBool ("Firing", false);
			firingAnimation.SetBool ("Firing", false);
		}
	}
	// Update is called once per frame
	void Update () {
		if(Time.timeScale ==0){
			GetComponent<AudioSource>().enabled=false;
		}else{
			GetComponent<AudioSource>().enabled=true;
		}
		// GetKeyDown and GetKeyUp each report once per press, so start and stop calls pair up
		// while the gatling screen stays active.
		if(Input.GetKeyDown("f") && WeaponsController.instance.atGatling){//firing button press
			fireGuardian();
		}
		if(Input.GetKeyUp("f") && WeaponsController.instance.atGatling){//firing button released
			stopFiringGuardian();
		}
	}
}
