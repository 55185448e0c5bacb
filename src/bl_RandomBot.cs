/*
 * Makes a NavMeshAgent wander. Whenever it has no path, a random point within Radius of the bot is
 * snapped to a nearby NavMesh position and set as the next destination.
 */
using UnityEngine;

public class bl_RandomBot : MonoBehaviour
{
    NavMeshAgent m_Agent;
    [SerializeField]private float Radius = 50f;

    void FixedUpdate()
    {
        if (!Agent.hasPath)
        {
            RandomBot();
        }
    }

    void RandomBot()
    {
        // The sphere also includes height, so with Radius 50 the point can sit up to 50 units
        // above or below the bot before sampling.
        Vector3 ran = Random.insideUnitSphere * Radius;
        ran += transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(ran, out hit, 75f, 1);
        Vector3 nPosition = hit.position;

        Agent.SetDestination(nPosition);
    }

    NavMeshAgent Agent
    {
        get {
            if (m_Agent == null)
            {
                m_Agent = this.GetComponent<NavMeshAgent>();
            }
            return m_Agent;
        }
    }
}
