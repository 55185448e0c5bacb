/*
 * Makes this object chase CarPlayer with its NavMeshAgent, retargeting at every physics step while
 * the agent is enabled. Touching CarPlayer enables the agent and the police source. Staying in
 * contact disables the agent, and leaving contact enables it again, so pursuit pauses while the
 * two touch.
 */
using UnityEngine;

public class TargetPlayer : MonoBehaviour {
    public GameObject carPlayer;
    
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void FixedUpdate () {
		if(GetComponent<UnityEngine.NavMeshAgent>().enabled)
        GetComponent<UnityEngine.NavMeshAgent>().SetDestination(carPlayer.transform.position);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name.Equals("CarPlayer"))
        {
           
            GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
            SoundManager.instance.police.enabled = true;
        }
    }
    void OnCollisionStay(Collision col)
    {
        if (col.gameObject.name.Equals("CarPlayer"))
        {
            GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        }
    }
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.name.Equals("CarPlayer"))
        {
            GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
        }
    }
}
