/*
 * Handles the gameplay scene's buttons: weapon fire, pause and resume, help and info, and the
 * level complete, fail and rate-us panels. Freezing uses Time.timeScale and muting uses
 * AudioListener.volume; both are global and survive scene loads, so handlers that resume play or
 * load a scene reset the time scale to 1 first. Weapons are reached as child objects of gpManager
 * by index, and fire state is reported to WeaponsController.instance. Level numbers come from
 * PlayerPrefs after levelSuccess has already advanced them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class GamePlayUIController : MonoBehaviour
{
	public GameObject pausePanel ;
	public GameObject levelCompletePanel;
	public GameObject levelFailPanel;
	public GameObject levelTimesUpPanel;
	public GameObject levelRateUsPanel;
	public GameObject lvlCmpltNextBtn;
	public GameObject removeads;
	public GameObject subObjectives;
	public GamePlayManager gpManager;
	public GameObject hint;
	public GameObject InfoPanel;
	public GameObject helpScreen;
	public GameObject gangsterUI;
	public GameObject gAttackB;
	public GameObject carUI;
	public Sprite lockCamImg;
	public Sprite unlockCamImg;
	public GameObject getVehicleBtn;
	public GameObject leaveVBtn;
	private float gicl;
	private float gocl;
	private float ldo;
	private float ldc;
	private float ldom;
    
	void Awake()
	{
		MoPubAds.hideBanner ();
	}

	// Use this for initialization
	void Start()
	{
		GoogleAnalyticsV4.getInstance().LogScreen("Game Current status is GamePlay");
		MoPubAds.hideBanner ();
		// Scene loads keep Time.timeScale, so it is reset here in case the scene was entered from
		// a frozen pause or end panel.
		Time.timeScale = 1;
	}
    
	
	// Update is called once per frame
	void Update ()
	{
        
	}

	// Firing Button
	public void firePlayerShipGunsDown () {
		// Children 0 and 1 of machineGuns must carry simpleFireFlak, and children 2 and 3 must
		// carry simpleFireGatling. Otherwise GetComponent returns null and the call throws.
		gpManager.machineGuns.transform.GetChild (0).GetComponent<simpleFireFlak> ().fireFlak ();
		gpManager.machineGuns.transform.GetChild (1).GetComponent<simpleFireFlak> ().fireFlak ();
		gpManager.machineGuns.transform.GetChild (2).GetComponent<simpleFireGatling> ().fireGuardian ();
		gpManager.machineGuns.transform.GetChild (3).GetComponent<simpleFireGatling> ().fireGuardian ();
		WeaponsController.instance.isgunFired = true;
	}

	// Firing Button
	public void firePlayerShipGunsUp () {
		// Mirrors the button-down handler child by child, so both handlers must keep the same
		// index layout.
		gpManager.machineGuns.transform.GetChild (0).GetComponent<simpleFireFlak> ().stopFiringFlak ();
		gpManager.machineGuns.transform.GetChild (1).GetComponent<simpleFireFlak> ().stopFiringFlak ();
		gpManager.machineGuns.transform.GetChild (2).GetComponent<simpleFireGatling> ().stopFiringGuardian ();
		gpManager.machineGuns.transform.GetChild (3).GetComponent<simpleFireGatling> ().stopFiringGuardian ();
		WeaponsController.instance.isgunFired = false;
	}

	public void rocketLaunchPlayerShip()
	{
			// The rockets fire only while the counter is above zero.
			if (GamePlayManager.instance.rocketCounter > 0) {
			gpManager.rocket.transform.GetChild (0).GetComponent<RocketFire> ().fireRocket ();
			gpManager.rocket.transform.GetChild (1).GetComponent<RocketFire> ().fireRocket ();
			// Each press fires both launchers and costs one rocket: a counter of 3 becomes 2, and
			// the label shows 2.
			GamePlayManager.instance.rocketCounter -= 1;
			GamePlayManager.instance.rocketCounterText.text = GamePlayManager.instance.rocketCounter.ToString ();
			}
			// Set on every press, including when the counter is 0 and nothing fired.
			WeaponsController.instance.isrocketFired = true;
	}

	// Missile Launch
	public void missileLaunchPlayerShip () {
			gpManager.missile.GetComponent<MissileFire> ().fireMissile ();
			WeaponsController.instance.ismissileFired = true;
	}
	
	// when button is pressed
	public void pauseButton()
	{
	    if (SoundManager.instance != null)
	    {
			SoundManager.instance.effectsButton.Play();
	    }
        // The pause runs through a coroutine, so the click sound starts before the volume is cut.
        StartCoroutine(setvolume());
	    
	}


    IEnumerator setvolume()
    {
        // WaitForSeconds counts scaled time. If time is already frozen, for example by the help
        // panel, the pause waits until time resumes.
        yield return new WaitForSeconds(0.25f);
        pausePanel.SetActive(true);
        AudioListener.volume = 0;
		Time.timeScale = 0;
	}

	// when button is pressed
	public void pauseMainMenu()
	{
       
			// Volume and time scale are global, so both are restored before leaving for the menu.
			AudioListener.volume = 1;
			Time.timeScale = 1;
            if (SoundManager.instance != null)
            {
				SoundManager.instance.effectsButton.Play();
            }
        
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        SceneManager.LoadScene("MainMenu");
	}

	// when button is pressed
	public void pauseRestart()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		SceneManager.LoadScene ("GamePlayScene");
	}

	// when button is pressed
	public void pauseResume()
	{
       
			AudioListener.volume = 1;
			Time.timeScale = 1;
			if (SoundManager.instance != null)
			{
				SoundManager.instance.effectsButton.Play();
			}
            pausePanel.SetActive(false);
		    
	}

	public void MainMenu()
	{
		Time.timeScale = 1;
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		SceneManager.LoadScene("MainMenu");
	}

	// when button is pressed
	public void levelCompleteMainMenu()
	{
		Time.timeScale = 1;
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		SceneManager.LoadScene("MainMenu");
	}

	// when button is pressed
	public void levelCompleteRestart()
	{
		Time.timeScale = 1;
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		// levelSuccess has already advanced levelno, so it is stepped back to replay the same
		// level. Finishing level 4 leaves 5, and this sets it back to 4.
		int currentLevel = PlayerPrefs.GetInt("levelno");
		currentLevel--;
		PlayerPrefs.SetInt("levelno",currentLevel);
		SceneManager.LoadScene ("GamePlayScene");
	}

	// when button is pressed
	public void Restart()
	{
		Time.timeScale = 1;
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		SceneManager.LoadScene ("GamePlayScene");
	}

	// when button is pressed
	public void Next()
	{
		Time.timeScale = 1;
		// Completing level 10 sets levelno to 11, which sends the player to the main menu instead
		// of another round.
		if(PlayerPrefs.GetInt ("levelno") > 10)
		{
			SceneManager.LoadScene ("MainMenu");
		}
		else
		{
			SceneManager.LoadScene ("GamePlayScene");
		}
		// LoadScene takes effect at the end of the frame, so these lines still run.
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
	    removeads.SetActive(false);
	}

	// when button is pressed
	public void Cancel()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		// Closing rate-us brings back the complete panel and shows the remove-ads button unless
		// the purchase flag is 1.
		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
		{
			removeads.SetActive(false);
		}
		else
		{
			removeads.SetActive(true);
		}
		levelCompletePanel.SetActive (true);
		levelRateUsPanel.SetActive (false);
	}

	// Show help
	public void showHelpPanel()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		helpScreen.SetActive(true);
		// Keeps play frozen until hideInfoAndHelp sets the time scale back to 1.
		Time.timeScale = 0;
	}

	// show info
	public void showInfoPanel()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		InfoPanel.SetActive(true);
		Time.timeScale = 0;
	}

	// hide all info
	public void hideInfoAndHelp()
	{
		Time.timeScale = 1;
		if ( SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		helpScreen.SetActive(false);
		InfoPanel.SetActive(false);
	}

	// rate Us
	public void rateUS()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		levelRateUsPanel.SetActive (false);
		levelCompletePanel.SetActive (true);
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 1) 
		{
			removeads.SetActive (false);
		} 
		else 
		{
			removeads.SetActive (true);
		}
		AGameUtils.rateUsLink();
		// Storing rateus as 1 makes levelSuccess skip all later rate-us counting.
		PlayerPrefs.SetInt ("rateus", 1);
	}
}
