/*
 * Starts and stops flak fire without checking the weapon screen: fireFlak sets "Firing" on both
 * Animators and loops the fire clip, and stopFiringFlak clears it and plays the stop clip once.
 */
using UnityEngine;

public class simpleFireFlak : MonoBehaviour {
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
	public void fireFlak(){
		ThisAnim.SetBool ("Firing", true);
		firingAnimation.SetBool ("Firing", true);
		if(hasSound){	
			audio.clip = FiringSound;
			audio.loop = true;
			audio.Play ();
		}
	}
	public void stopFiringFlak(){
		if(hasSound){
			audio.Stop ();
			audio.loop = false;
			audio.clip = stopfiringSound;
			audio.Play ();
		}
		ThisAnim.SetBool ("Firing", false);
		firingAnimation.SetBool ("Firing", false);
	}
	public void rotate(){
		rotating = true;
	}
	// Update is called once per frame
	void Update () {
		// Disabling the AudioSource while timeScale is zero silences the loop during pause; it is
		// enabled again on every unpaused frame.
		if(Time.timeScale ==0){
			GetComponent<AudioSource>().enabled=false;
		}else{
			GetComponent<AudioSource>().enabled=true;
		}
	}
}
