using UnityEngine;
using System.Collections.Generic;//this is needed to access List<>();
using System.Collections;
public class StreetLightFlickerController : MonoBehaviour {
	public int FlickerTimeMin;
	public int flickertimeMax;
	public List<Animator> flickerList = new List<Animator>(); //fill this with animators of the streetlight you want to flicker.
	// Use this for initialization
	void Start () {
		StartCoroutine (iFlickerLights ());
	}
	/// <summary>
	/// Runs for the object's lifetime; flickerList must not be empty or indexing fails.
	/// </summary>
	IEnumerator iFlickerLights(){
		while(true){
			// The int overload excludes the max, so waits span FlickerTimeMin to flickertimeMax -
			// 1 whole seconds.
			yield return new WaitForSeconds (Random.Range(FlickerTimeMin, flickertimeMax));//wait seconds in between the min and max time.
			int j = Random.Range(0, flickerList.Count); // randomly pick a streetlight.
			flickerList[j].SetTrigger("On");//turn it on + flicker.
		}
		
	}
	// Update is called once per frame
	void Update () {
	}
}
