using UnityEngine;
using System.Collections.Generic;//this is needed to access List<>();
using System.Collections;

public class MissileFire : MonoBehaviour {
	int num; //use to count what is getting fired.
	public List<missile> missileList = new List<missile>(); //print missileList into the inspector so you can add missiles to it.
	Animator anim;
	bool didFire; //this is used to make sure the missiles only fire once when on demo. 
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
	}
	/// <summary>
	/// Marks the next missile in the list to launch; the missile's own Update does the launch.
	/// </summary>
	IEnumerator iFireMissile(){
		missileList[num].fire = true;
		num = num + 1;
		yield return new WaitForSeconds (0f);
	}
	public void raiseRack(){ //animation flag for Animator.
		anim.SetBool ("RaiseMissileRack", true);
	}
	public void lowerRack(){ //animation flag for Animator.
		anim.SetBool ("RaiseMissileRack", false);
	}
	public void fireMissile(){//button to fire the timeline when user interacts with the weapons screen for the missile.
		//The num variable counts how many rockets have been fired.

		if(WeaponsController.instance.atMissile && num <= 3)
			StartCoroutine (iFireMissile ());
	}
	public void demoFire(){
		StartCoroutine (demoFireMissle ()); //fires the timeline on weapons screen for the rockets.
	}
	/// <summary>
	/// Waits 3 s for the rack to rise, then fires one missile through the same atMissile check.
	/// </summary>
	IEnumerator demoFireMissle(){
		raiseRack ();
		yield return new WaitForSeconds (3f);
		fireMissile ();
	}
	void Update () {
		if(Input.GetKeyDown("f") && WeaponsController.instance.atMissile)//fires the weapon when the "F" key is pressed on the weapons screen.
			fireMissile();
	}
}
