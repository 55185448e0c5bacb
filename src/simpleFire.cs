/*
 * Plays weapon fire through two Animators and one AudioSource: fireLaser pulls a one-shot "Fire"
 * trigger, fireGuardian and stopFiringGuardian set "Firing" on both Animators and swap a looping
 * fire clip for a stop clip, and Update holds firingAnimation's "Firing" while F is down, on every
 * screen.
 */
using UnityEngine;

public class simpleFire : MonoBehaviour {
	public Animator firingAnimation;
	public Animator ThisAnim;
	public AudioClip FiringSound;
	public AudioClip stopfiringSound;
	AudioSource audio;
	public bool hasSound;
	// Use this for initialization
	void Start () {
		ThisAnim = gameObject.GetComponent<Animator> ();
		audio = GetComponent<AudioSource>();
	}
	public void fireLaser(){
		firingAnimation.SetTrigger("Fire");
		if(hasSound){	
		audio.clip = FiringSound;
		audio.Play ();
		}
	}
	public void fireGuardian(){
		ThisAnim.SetBool ("Firing", true);
		firingAnimation.SetBool ("Firing", true);
		if(hasSound){	
			audio.clip = FiringSound;
			audio.loop = true;
			audio.Play ();
		}
	}
	public void stopFiringGuardian(){
		if(hasSound){
			audio.Stop ();
			// Loop is cleared before stopfiringSound is played, so the stop clip sounds once.
			audio.loop = false;
			audio.clip = stopfiringSound;
			audio.Play ();
		}
		ThisAnim.SetBool ("Firing", false);
		firingAnimation.SetBool ("Firing", false);
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("f")) {
			firingAnimation.SetBool("Firing", true);
		}	
		if (Input.GetKeyUp ("f")) {
			firingAnimation.SetBool("Firing", false);
		}
	}
}
