/*
 * Holds scene-wide references to the player ship, UI, weapons and effects, and publishes itself
 * through a static instance set in Awake. levelSuccess and levelFail end a round: they show the
 * matching panel, stop music, show ads and freeze time with Time.timeScale = 0. Progress is kept
 * in PlayerPrefs, where levelno is the level in play and totallevelsno is the highest unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can read it from Start onward. A second GamePlayManager
    /// would overwrite it.
    /// </summary>
    public static GamePlayManager instance;
    
	public GameObject playership; 
	public GameObject  vmanager;
	public GamePlayUIController gpuictrl;
	public LevelsManager lvlmanager;
	public GameObject minimap;
	public GameObject main_cam;
	public GameObject timer;
	public UITextTypeWriter textwriter;
	public UITextTypeWriter subObjtextwriter;

	public GameObject machineGuns;
	public GameObject missile;
	public GameObject rocket;

	public GameObject playerHealth;
	public GameObject currentEnemyHealth;
	public GameObject currentEnemy;
	public GameObject previousEnemy;
	public GameObject currentEnemyWeapons;


	//effects
	public GameObject hitspark;
	public GameObject[] miniexplosion;
	public GameObject bigexplosion;
	public GameObject continuesFire;

	// rocket
	public int rocketCounter;
	public Text rocketCounterText;

	// Check if enemy dead
	public bool isEnemyDying;

	public GameObject aimPoint;

	// Combat systen manager
	public GameObject csmgr;

	//army
	public GameObject[] armyBase;

    void Awake()
	{
		instance = this;
	}

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update () {
	}

	// Level Success
	public void levelSuccess()
	{
		// Cancels the Invoke calls pending on the Timer component, so the clock stops behind the
		// complete panel.
		timer.GetComponent<Timer> ().CancelInvoke ();
		gpuictrl.levelCompletePanel.SetActive(true);
        
        if (SoundManager.instance != null)
        {
			SoundManager.instance.levelComp.Play();
			SoundManager.instance.musicSource.enabled = false;
			SoundManager.instance.cutscenesound.enabled = false;
        }
        
		MoPubAds.showBanner ();
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        
		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
		{
			gpuictrl.removeads.SetActive(false);
		}
		else
		{
			gpuictrl.removeads.SetActive(true);
		}

		checkNextLevel ();

		// levelno has already been advanced at this point. Finishing level 9 makes it 10 and skips
		// the rate-us count, and a stored rateus of 1 stops the count for good.
		if(PlayerPrefs.GetInt("levelno")!=10&&PlayerPrefs.GetInt("rateus")!=1)
		{
			checkRateUsVisibleTime();

		}

		Time.timeScale = 0;
	}

	/// <summary>
	/// When the level in play is the highest unlocked, both keys move up: levelno 3 with
	/// totallevelsno 3 becomes 4 and 4. Replaying level 2 with 5 unlocked only sets levelno to 3.
	/// </summary>
	public void checkNextLevel()
	{
		int lNo = PlayerPrefs.GetInt ("levelno");
		if (PlayerPrefs.GetInt ("levelno") >= PlayerPrefs.GetInt ("totallevelsno")) 
		{
			lNo++;
			PlayerPrefs.SetInt("levelno",lNo);
			PlayerPrefs.SetInt("totallevelsno",lNo);
		} 
		else 
		{
			lNo++;
			PlayerPrefs.SetInt("levelno",lNo);	
		}
	}

	//level fail
	public void levelFail()
	{
		gpuictrl.subObjectives.SetActive(false);
		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
		{
			gpuictrl.removeads.SetActive(false);
		}
		else
		{
			gpuictrl.removeads.SetActive(true);
		}
		// The times-up panel is chosen only when both the seconds countdown and the minutes have
		// reached zero. Any other failure shows the ordinary fail panel.
		if (timer.GetComponent<Timer> ().countdown <= 0 && timer.GetComponent<Timer> ().minute <= 0)
		{
			gpuictrl.levelTimesUpPanel.SetActive(true);
			if (SoundManager.instance != null)
			{
				SoundManager.instance.levelFail.Play ();
			}
		}
		else 
		{
			gpuictrl.levelFailPanel.SetActive(true);
            if(SoundManager.instance != null)
            {
					SoundManager.instance.levelFail.Play();
            }
        }
        if (SoundManager.instance != null)
        {
            SoundManager.instance.musicSource.enabled = false;
        }
        MoPubAds.showBanner ();
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		Time.timeScale = 0;
        
	}

	/// <summary>
	/// Counts completions in rateuscount. On the third one it swaps the complete panel for the
	/// rate-us panel and resets the count to 0.
	/// </summary>
	void checkRateUsVisibleTime()
	{
		int rateUsCounter = PlayerPrefs.GetInt ("rateuscount");
		rateUsCounter++;
		PlayerPrefs.SetInt ("rateuscount", rateUsCounter);
		if (PlayerPrefs.GetInt ("rateuscount") == 3) 
		{
			gpuictrl.removeads.SetActive(false);
			gpuictrl.levelCompletePanel.SetActive(false);
			gpuictrl.levelRateUsPanel.SetActive(true);
			PlayerPrefs.SetInt ("rateuscount", 0);
			rateUsCounter = 0;
		}
	}

	public void OnSuccess(string cat, string SkuId, float one)
	{
		// Only this SKU sets the flag, and it is saved at once so the remove-ads checks see it.
		if (SkuId == "removeads.uasbs") 
		{
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,1);
			PlayerPrefs.Save();
			MoPubAds.destroyBanner ();//remove banner immediately after purchasing
		}
	}

	public void OnEnable()
	{
		IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
	}
	
	public void OnDisable()
	{
		IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
	}
}
