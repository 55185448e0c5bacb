// Stand-in for the Simple Waypoint System path mover: while enabled and not paused it moves its object
// along the waypoints at speed, currentPoint counting the waypoints reached; it stops at the last.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public int currentPoint;
        public float speed = 5;
        bool paused;

        public void Pause() { paused = true; }
        public void Resume() { paused = false; }

        void Update()
        {
            if (paused || currentPoint >= waypoints.Length - 1) return;
            Vector3 next = waypoints[currentPoint + 1];
            transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
            if (transform.position == next) currentPoint++;
        }
    }
}
