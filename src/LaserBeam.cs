using UnityEngine;

public class LaserBeam : MonoBehaviour {
	public Transform LaserOrigin; //transform game object for the origin;
	public Transform LaserEnd; //transform game object for the end.
	public GameObject laserBeam; //the pefab the laser beam is on.
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Same work Update does each frame.
	/// </summary>
	private void drawLaser(){//draws the line renderer to the equivalent points.
		LineRenderer lr = laserBeam.gameObject.GetComponent<LineRenderer> ();
		lr.SetPosition (0, LaserOrigin.position);
		lr.SetPosition (1, LaserEnd.position);
	}
	// Update is called once per frame
	void Update () {
		// Repositioned every frame so the beam follows both transforms as they move.
		LineRenderer lr = laserBeam.gameObject.GetComponent<LineRenderer> ();
		lr.SetPosition (0, LaserOrigin.position);
		lr.SetPosition (1, LaserEnd.position);
	}
}
