using UnityEngine;

/// <summary>
/// Moves a destroyed flier down toward y -0.89 while it drifts.
/// </summary>
public class SinkFlyingEnemies : MonoBehaviour {

    private float passedTime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        passedTime += Time.deltaTime;

        if (gameObject.CompareTag("heli"))
        {
            // Lerping by deltaTime/2 closes about half of a percent of the remaining gap each
            // frame at 60fps, so the descent slows as it nears the target and never quite arrives.
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, -0.89f, Time.deltaTime/ 2), transform.position.z);
            // The pitch closes on 15 degrees from its current angle, a third of the gap each frame
            // at 60fps.
            transform.rotation = Quaternion.Euler(Mathf.LerpAngle(transform.eulerAngles.x, 15.0f, Time.deltaTime * 20), transform.eulerAngles.y, transform.eulerAngles.z);
            transform.Translate(Vector3.forward * Time.deltaTime);
        }
       
        else
        {
            // Other wrecks drift backward along their local forward axis, where helicopters drift
            // forward.
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, -0.89f, Time.deltaTime / 2), transform.position.z);
            transform.Translate(-Vector3.forward * Time.deltaTime);

        }

    
    }
 
}
