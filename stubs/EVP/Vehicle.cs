// Stand-in for Edy's Vehicle Physics: the vehicle only holds its speed (set by the host or a test);
// the camera controller, once switched to following, keeps behind and above its target, looking at it.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float speed;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public class SmoothFollowSettings { public float distance = 10; public float height = 5; }

        public Transform target;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
        bool following;

        public void changeCamMode() { following = true; }

        void LateUpdate()
        {
            if (!following || target == null) return;
            transform.position = target.position - target.forward * smoothFollowSettings.distance + Vector3.up * smoothFollowSettings.height;
            transform.LookAt(target.position);
        }
    }
}
