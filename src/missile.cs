using UnityEngine;
using System.Collections;

/// <summary>
/// This script moves its parent transform, not its own, so the parent is the flying body.
/// </summary>
public class missile : MonoBehaviour {
	public float speed; //How fast the prefab moves.
	public GameObject missileExhaust; //the smoke pefab that fires as it launches.
	public GameObject missileExhaustBig; //the smoke pefab that fires as it launches.
	public bool launched;
	public bool fire;
	public bool fired;
	AudioSource audio;
	public float timeToWaitBeforeLaunch = 2f;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	/// <summary>
	/// Exhaust and sound start at once; flight begins only after the delay.
	/// </summary>
	IEnumerator iLaunch(){
		missileExhaust.gameObject.SetActive (true);
		missileExhaustBig.gameObject.SetActive (true);
		audio.Play ();
		yield return new WaitForSeconds (timeToWaitBeforeLaunch);
		launched = true;
	}
	public void LaunchMissile(){
		// Detaches the parent from the rack so the rest of the rack can move without dragging this
		// missile along.
		transform.parent.parent = null;//removes it from parent object so you can fire the other ones without this one being attached to it.
		fired = true;
		StartCoroutine (iLaunch ());
	}
	// Update is called once per frame
	void Update () {
		if(fire && !fired)
			LaunchMissile();
		if(launched){
			// Re-aimed every frame, so the missile follows enemyMissileTarget if it moves.
			transform.parent.LookAt(WeaponsController.instance.enemyMissileTarget.transform.position);//set it to the place the missile will land (enemy train)
			transform.parent.Translate(Vector3.forward * speed  *  Time.deltaTime);
		}
	}
}
