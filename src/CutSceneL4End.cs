/*
 * Runs an end cutscene in which the spline camera follows camTarget. On wake the camera switches
 * mode and targets camTarget. Each frame the script waits for camTarget's mover to reach its last
 * waypoint, then restores the main UI, reports level success and disables the mover so the finish
 * runs once.
 */
using UnityEngine;
using SWS;
using EVP;

public class CutSceneL4End : MonoBehaviour {
    public GameObject vehiclesObjects;
    public GameObject splineCam;
    public GameObject camTarget;
    public int counter = 0;
    // Use this for initialization
    void Awake()
    {
        splineCam.GetComponent<VehicleCameraController>().changeCamMode();
        splineCam.GetComponent<VehicleCameraController>().target = camTarget.transform;

    }


    // Update is called once per frame
    void Update () {
        if (camTarget.GetComponent<splineMove>().enabled  && camTarget.GetComponent<splineMove>().currentPoint == camTarget.GetComponent<splineMove>().waypoints.Length-1)
        {
            CutsceneManager.instance.main_UI.SetActive(true);
            CutsceneManager.instance.cutSceneUI.SetActive(false);
            GamePlayManager.instance.levelSuccess();
            camTarget.GetComponent<splineMove>().enabled = false;
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        // Each active mvehicle that enters starts the next child's mover, so children 1 to 3 start
        // in turn. The counter stops at 3, and child 0 is never started here.
        if (other.gameObject.activeSelf && other.gameObject.CompareTag("mvehicle") && counter < 3)
        {
            counter += 1;
            vehiclesObjects.transform.GetChild(counter).GetComponent<splineMove>().enabled = true;
        }
    }

}
