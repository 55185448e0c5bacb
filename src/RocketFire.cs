using UnityEngine;
using System.Collections.Generic;//this is needed to access List<>();
using System.Collections;

public class RocketFire : MonoBehaviour {
	int num; //use to count what is getting fired.
	bool didFire; //this is used to make sure the rockets only fire once when on demo. 
	public Animator anim; //Used to control Animator.
	public bool rotating;
	public List<Rocket> RocketList = new List<Rocket>(); //print RocketList into the inspector so you can add rockets to it.
	// Use this for initialization
	void Start () {
	
	}
	IEnumerator iFireRocket(){
		// Sets the rocket's fire flag; Rocket.Update launches it.
		RocketList[num].fire = true;
		num = num + 1;
		yield return new WaitForSeconds (0f);
	}
	public void fireRocket(){//button to fire the timeline when user interacts with the weapons screen for the rocket.
		//The num variable counts how many rockets have been fired.
		if(WeaponsController.instance.atRockets && num <= 11)
			StartCoroutine (iFireRocket ());
	}
	public void rotate(){
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("f") && WeaponsController.instance.atRockets)//fires the weapon when the "F" key is pressed on the weapons screen.
			fireRocket();
	}
}
