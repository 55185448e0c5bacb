/*
 * Runs the end-of-level sequence for the level saved under "levelno". It switches the audio to the
 * cutscene sound and stops the machine guns if they are firing. Then it either declares the level
 * won at once, or hides the main UI and minimap to show a threat message, a cutscene with a skip
 * button, or both. skipCutScene restores the main UI, hides the cutscene UI, declares success and
 * deactivates the manager. A static instance set in Awake lets other objects reach the manager.
 */
using UnityEngine;

public class CutsceneManager : MonoBehaviour
{
    public GameObject[] cutscenes;
    public GameObject main_UI;
	public GameObject mainCamera;
	public GameObject minimap;
	public GameObject vehicleManager;
	public GameObject playership;
	public GameObject threatText;
	public GameObject cutSceneUI;
	/// <summary>
	/// Assigned in Awake, so the last manager to wake is the one reachable here.
	/// </summary>
	public static CutsceneManager instance;
	public GameObject skipBtn;

	void Awake()
	{
		instance = this;
	}

    void Start()
    {
		if (SoundManager.instance != null) {
			SoundManager.instance.musicSource.enabled = false;
				
			SoundManager.instance.cutscenesound.enabled = true;
				
		}
		mainCamera.transform.GetChild(1).gameObject.SetActive(false);
		// Only the first gun's Firing animator flag is checked. When it is set, all four guns
		// stop: children 0 and 1 as flak and 2 and 3 as gatling, so the children must stay in that
		// order.
		if (GamePlayManager.instance.machineGuns.transform.GetChild (0).GetComponent<simpleFireFlak> ().ThisAnim.GetBool ("Firing")) {
			
			GamePlayManager.instance.machineGuns.transform.GetChild(0).GetComponent<simpleFireFlak>().stopFiringFlak();
			GamePlayManager.instance.machineGuns.transform.GetChild(1).GetComponent<simpleFireFlak>().stopFiringFlak();
			GamePlayManager.instance.machineGuns.transform.GetChild(2).GetComponent<simpleFireGatling>().stopFiringGuardian();
			GamePlayManager.instance.machineGuns.transform.GetChild(3).GetComponent<simpleFireGatling>().stopFiringGuardian();
		}
        // Levels 1, 2 and 6 succeed immediately. Levels 3, 8 and 9 show only the threat text.
        // Levels 4 and 7 play a skippable cutscene. Levels 5 and 10 show the threat text and a
        // skippable cutscene. Any other value only changes the audio and guns.
        switch (PlayerPrefs.GetInt("levelno"))
        {
            case 1:
				GamePlayManager.instance.levelSuccess();
                break;
            case 2:
				GamePlayManager.instance.levelSuccess();
                break;
            case 3:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				threatText.SetActive(true);

                break;
            case 4:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				skipBtn.SetActive (true);
				cutscenes[0].SetActive (true);
                break;
            case 5:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				skipBtn.SetActive (true);
				threatText.SetActive(true);
				cutscenes[1].SetActive (true);
                break;
            case 6:
				GamePlayManager.instance.levelSuccess();
                break;
            case 7:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				skipBtn.SetActive (true);
				cutscenes[2].SetActive (true);
                break;
            case 8:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				threatText.SetActive(true);
                break;
            case 9:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				threatText.SetActive(true);

                break;
            case 10:
				main_UI.SetActive(false);
				minimap.SetActive(false);
				skipBtn.SetActive (true);
				threatText.SetActive(true);
				cutscenes[3].SetActive (true);
                break;
        }
    }
    void Update()
    {

    }

	/// <summary>
	/// The UI changes and the deactivation go through the static instance, but skipBtn is read from
	/// this component. levelSuccess runs before the manager's object is switched off.
	/// </summary>
	public void skipCutScene()
	{
		instance.main_UI.SetActive (true);
		instance.cutSceneUI.SetActive (false);
		GamePlayManager.instance.levelSuccess();
		instance.gameObject.SetActive (false);
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		skipBtn.SetActive (false);
	}
}
