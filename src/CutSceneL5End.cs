/*
 * Plays a timed chain of explosions while the spline camera follows camTarget, then ends the level
 * when camTarget's mover reaches its last waypoint. Start switches the camera mode, points it at
 * camTarget and launches the baseExplosions coroutine. Update works on its own: once the mover is
 * enabled and its currentPoint equals the last waypoint index, it shows the main UI, hides the
 * cutscene UI, reports success and disables the mover so this happens only once. Nothing ties the
 * blast schedule to the finish check, so the two run side by side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using EVP;
using EZCameraShake;
public class CutSceneL5End : MonoBehaviour {

    public GameObject explosionParticles;
    public GameObject camTarget;
    public GameObject splineCam;
    float f;
    private CameraShakeInstance shake;

    private float magn = 1;
    private float rough = 1;
    private float fadeIn = .1f;
    private float fadeOut = 2;
    // Use this for initialization
    void Start () {
        splineCam.GetComponent<VehicleCameraController>().changeCamMode();
        splineCam.GetComponent<VehicleCameraController>().target = camTarget.transform;
        StartCoroutine(baseExplosions());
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
    /// <summary>
    /// Activates children 0 to 12 of explosionParticles one by one, so that object needs at least
    /// 13 children. The waits place them at 0, 1, 4, 7, 9, 11, 13, 15, 17, 19, 20, 21 and 25
    /// seconds after start, in scaled time.
    /// </summary>
    IEnumerator baseExplosions()
    {
        // A zero wait still yields, so the first blast fires on a later frame rather than inside
        // Start.
        yield return new WaitForSeconds(0);
        explosionParticles.transform.GetChild(0).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            // Every blast replays the same blast source. The null check lets the cutscene run when
            // no SoundManager instance exists.
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(1);
       
        explosionParticles.transform.GetChild(1).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
     
        yield return new WaitForSeconds(3);
        explosionParticles.transform.GetChild(2).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(3);
      
        explosionParticles.transform.GetChild(3).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(2);
        explosionParticles.transform.GetChild(4).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(2);
        explosionParticles.transform.GetChild(5).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(2);
        explosionParticles.transform.GetChild(6).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(2);
        explosionParticles.transform.GetChild(7).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(2);
        explosionParticles.transform.GetChild(8).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(2);
        explosionParticles.transform.GetChild(9).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(1);
        explosionParticles.transform.GetChild(10).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(1);
        explosionParticles.transform.GetChild(11).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        // This is the longest gap, four seconds, before the final child.
        yield return new WaitForSeconds(4);
        explosionParticles.transform.GetChild(12).gameObject.SetActive(true);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
    }
}
