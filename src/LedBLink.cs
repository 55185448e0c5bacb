using UnityEngine;

public class LedBLink : MonoBehaviour {
	/// <summary>
	/// The int overload of Random.Range excludes the max, so speed lies in [minBlinkTime,
	/// maxBlinkTime - 1]; equal values give exactly that value.
	/// </summary>
	public int minBlinkTime; //If you want these to blink do this to them gameObject.GetComponent<Animator>().speed = Random.Range(10, 20);
	public int maxBlinkTime;
	// Use this for initialization
	void Start () {
		GetComponent<Animator> ().speed = Random.Range (minBlinkTime, maxBlinkTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
