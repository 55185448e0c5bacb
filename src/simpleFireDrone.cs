/*
 * Drives drone fire while WeaponsController reports the drone screen: fireDrone and
 * stopFiringDrone set "Firing" on both Animators and swap a looping fire clip for a one-shot stop
 * clip, while Update mutes audio during pause.
 */
using UnityEngine;

public class simpleFireDrone : MonoBehaviour {
	public Animator firingAnimation;
	public Animator ThisAnim;
	public AudioClip FiringSound;
	public AudioClip stopfiringSound;
	AudioSource audio;
	public bool hasSound;
	private bool didFire;
	// Use this for initialization
	void Start () {
		ThisAnim = gameObject.GetComponent<Animator> ();
		audio = GetComponent<AudioSource>();
	}
	public void fireDrone(){
		if(WeaponsController.instance.atDrone){
			ThisAnim.SetBool ("Firing", true);
			firingAnimation.SetBool ("Firing", true);
			if(hasSound){	
				audio.clip = FiringSound;
				audio.loop = true;
				audio.Play ();
			}
		}
	}
	public void stopFiringDrone(){
		if(WeaponsController.instance.atDrone){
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
		// With timeScale at zero the AudioSource is disabled each frame, and it is enabled again
		// as soon as time runs.
		if(Time.timeScale ==0){
			GetComponent<AudioSource>().enabled=false;
		}else{
			GetComponent<AudioSource>().enabled=true;
		}
	}
}
