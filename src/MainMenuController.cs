/*
 * Runs the main menu: it loads banner and interstitial ads unless the remove-ads flag is set,
 * opens an exit prompt on Escape, and routes the play, more-apps, feedback and exit buttons.
 * Purchase and restore events both feed OnSuccess, which sets the remove-ads flag and destroys the
 * banner. Update re-reads that flag every frame to show or hide the remove-ads button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public GameObject exitPanel;
	public GameObject removeads;



    void Start()
    {
		GoogleAnalyticsV4.getInstance().LogScreen("Game Current Status is MainMenu");
		// The default of 0 means a first launch with no saved flag still loads ads.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs, 0) != 1) 
		{
			MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.BOTTOM);
			MoPubAds.showBanner ();
			MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
			MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
		}
      



    }
    void Update()
    {
        // Each Escape press requests the start interstitial along with opening the exit panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.instance.effectsButton.Play();
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
            exitPanel.SetActive(true);
			Debug.Log ("hey i called once");
        }
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 1) 
		{
			removeads.SetActive (false);
		} 
		else 
		{
			removeads.SetActive (true);
		}


    }

    public void play()
    {
		Debug.Log ("MainMenuPlay");
        SoundManager.instance.effectsButton.Play();
		MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		SceneManager.LoadScene ("LevelSelection");
    }

    public void moreApps()
    {
        SoundManager.instance.effectsButton.Play();
		Debug.Log ("MainMenu MoreApps");
        AGameUtils.moreAppsLink();
    }

    public void feedBack()
    {
        SoundManager.instance.effectsButton.Play();
        AGameUtils.SendFeedbackMail();
        Debug.Log("MainMenuFeedBack");
    }

    public void yes()
    {
        SoundManager.instance.effectsButton.Play();
        exitPanel.SetActive(false);
        Application.Quit();
    }

    public void no()
    {
        SoundManager.instance.effectsButton.Play();
        exitPanel.SetActive(false);
    }

	public void OnSuccess(string cat, string SkuId, float one)
	{
		if (SkuId == "removeads.uasbs") 
		{
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,1);
			PlayerPrefs.Save();
			MoPubAds.destroyBanner ();//remove banner immediately after purchasing and restoring the purchase
		}
	}

	public void OnEnable()
	{
		IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
		// Restored purchases use the same handler, so a restored remove-ads purchase sets the flag
		// just like a new one.
		IAPPlugin.onRestorePurchasesEvent += OnSuccess;
	}
	
	public void OnDisable()
	{
		IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
		IAPPlugin.onRestorePurchasesEvent -= OnSuccess;
	}


}
