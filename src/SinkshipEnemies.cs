using UnityEngine;

/// <summary>
/// Eases a wreck toward y -6, sinking quickly at first and more slowly as it gets close.
/// </summary>
public class SinkshipEnemies : MonoBehaviour {

    private float passedTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, -6f, Time.deltaTime / 2), transform.position.z);
	}
}
