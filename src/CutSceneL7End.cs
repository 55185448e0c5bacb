/*
 * Makes this object the subject of its own cutscene. On wake the spline camera switches mode,
 * targets this transform and follows from distance 15 at height 12. Each frame the script checks
 * its own mover for the last waypoint, then restores the main UI, hides the cutscene UI, reports
 * success and disables the mover so this runs once.
 */
using UnityEngine;
using SWS;
using EVP;

public class CutSceneL7End : MonoBehaviour {
    public GameObject splineCam;
    // Use this for initialization
    void Awake()
    {
        splineCam.GetComponent<VehicleCameraController>().changeCamMode();
        splineCam.GetComponent<VehicleCameraController>().target = transform;
        splineCam.GetComponent<VehicleCameraController>().smoothFollowSettings.distance = 15;
        splineCam.GetComponent<VehicleCameraController>().smoothFollowSettings.height = 12;
    }
	
	// Update is called once per frame
	void Update () {
        if (GetComponent<splineMove>().enabled  && GetComponent<splineMove>().currentPoint == GetComponent<splineMove>().waypoints.Length-1)
        {
            CutsceneManager.instance.main_UI.SetActive(true);
            CutsceneManager.instance.cutSceneUI.SetActive(false);
            GamePlayManager.instance.levelSuccess();
            GetComponent<splineMove>().enabled = false;
        }

    }
}
