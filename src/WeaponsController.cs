using UnityEngine;

/// <summary>
/// Holds the flags each weapon reads to know whether its screen is showing; the last object to run
/// Awake becomes instance.
/// </summary>
public class WeaponsController : MonoBehaviour {
	public static WeaponsController instance;
	public bool atGuardian;
	public bool atFlak;
	public bool atGatling;
	public bool atFlame;
	public bool atGrenade;
	public bool atDrone;
	public bool atRockets;
	public bool atLaser;
	public bool atLightning;
	public bool atCannon;
	public bool atMissile;
	public bool isgunFired;
	public bool isrocketFired;
	public bool ismissileFired;
	/// <summary>
	/// Missiles steer toward this every frame after launch, so it must be set before any missile
	/// launches.
	/// </summary>
	public GameObject enemyMissileTarget; //For the missle script to lock on.

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
