/*
 * Drives the level selection screen from two PlayerPrefs keys: totallevelsno, the count of
 * unlocked levels, and levelno, the chosen level. On Awake it hides the lock images for unlocked
 * levels and registers a Heyzap listener. A completed rewarded video unlocks one more level and
 * reapplies the locks. Picking a level stores levelno, may raise totallevelsno and shows that
 * level's preview, and the arrows swap between two panels of level buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionController : MonoBehaviour 
{
	public GameObject levelPanel1;
	public GameObject levelPanel2;
	public GameObject loading;
	public GameObject[] lockImg;
	private int levelCounter;
	private GameObject[] hvr;
	public GameObject[] levelImage;
	public GameObject vidBtn;

	public  Image leftArrow;
	public  Image rightArrow;

	void Awake()
	{   
		GoogleAnalyticsV4.getInstance().LogScreen("Game Current status is levelselection");
		unlockLevels ();
		onVideoAvailable ();
	}

	void onVideoAvailable()
	{
		Heyzap.HZIncentivizedAd.SetDisplayListener (
			delegate(string adState, string adTag){
				if(adState.Equals("available") )
				{
					Debug.Log( "*** Unity ***  Heyzap Ad Available *** " );
					vidBtn.SetActive(true);
				}
				if(adState.Equals("incentivized_result_complete") )
				{
					// A finished video unlocks one more level, and unlockLevels caps the total at
					// 10.
					int level_no = PlayerPrefs.GetInt ("totallevelsno");
					level_no++;
					PlayerPrefs.SetInt ("totallevelsno",level_no);
					unlockLevels ();
					Debug.Log( "*** Unity ***  Heyzap Incentivised Result Complete  *** " );
				}
			}
		);
	} 
    
	void unlockLevels()
	{
		// Caps the unlocked count at 10, so lockImg needs at least that many entries for the loop
		// below.
		if (PlayerPrefs.GetInt ("totallevelsno") >= 10) 
		{
			PlayerPrefs.SetInt ("totallevelsno", 10);
		}
		levelImage [0].SetActive(true);
		Debug.Log (PlayerPrefs.GetInt ("totallevelsno") + " " + PlayerPrefs.GetInt ("levelno"));
		// A first run stores 1 unlocked level and hides the first lock; later calls hide locks 0 to
		// count-1.
		if (PlayerPrefs.GetInt ("totallevelsno") == 0) {
			PlayerPrefs.SetInt ("totallevelsno", 1);
			lockImg [0].SetActive (false);
		} else {
			for (int i = 0; i < PlayerPrefs.GetInt ("totallevelsno"); i++) {
				lockImg [i].SetActive (false);
			}
		}
	}

	public void leftArrowClicked()
	{
		leftArrow.enabled = false;
		levelPanel1.SetActive (true);
		rightArrow.enabled = true;
		levelPanel2.SetActive (false);
		if (SoundManager.instance != null) 
		{
			SoundManager.instance.effectsButton.Play ();
		}
	}

	public void rightArrowClicked()
	{
		leftArrow.enabled = true;
		levelPanel1.SetActive (false);
		rightArrow.enabled = false;
		levelPanel2.SetActive (true);
		if (SoundManager.instance != null) 
		{
			SoundManager.instance.effectsButton.Play ();
		}
	}

	void Update()
	{
		// Shows the video button as soon as Heyzap reports an ad available; nothing here hides it
		// again.
		if (Heyzap.HZIncentivizedAd.IsAvailable () && vidBtn.activeSelf == false) {
			vidBtn.SetActive (true);
		}
	}


	public void select_Level()
	{
		if (SoundManager.instance != null) {
			SoundManager.instance.effectsButton.Play ();
		}
		// Defaults to level 1 when no level has been picked. No scene is loaded here.
		if (PlayerPrefs.GetInt ("levelno") == 0) {
			PlayerPrefs.SetInt ("levelno", 1);
		}
			loading.SetActive (true);
	}

	public void Back()
	{
		if (SoundManager.instance != null) {
			SoundManager.instance.effectsButton.Play ();
		}

		SceneManager.LoadScene ("MainMenu");
	}

	public void levelNoClick(GameObject levelNo)
	{
		if (SoundManager.instance != null) {
			SoundManager.instance.effectsButton.Play ();
		}

		// The button object's name must be the level number, because a non-numeric name makes
		// int.Parse throw.
		int lNo = int.Parse(levelNo.name);
	    PlayerPrefs.SetInt("levelno",lNo);
		Debug.Log ("current level Val" + PlayerPrefs.GetInt ("levelno"));
		// Choosing a level at or above the unlocked count sets totallevelsno to that level.
		if(PlayerPrefs.GetInt ("totallevelsno") <= lNo)
		{
			PlayerPrefs.SetInt("totallevelsno",lNo);
		}
        // Shows only the chosen level's preview: a button named 3 activates levelImage[2] and
        // hides the other nine.
        for (int i = 0; i < 10; i++)
        {
            if (i == lNo - 1)
            {
                levelImage[i].SetActive(true);
            }
            else
            {
                levelImage[i].SetActive(false);
            }
        }
	}

	public void watchVideo()
	{
		if (SoundManager.instance != null)
		{
			SoundManager.instance.effectsButton.Play();
		}
		Heyzap.HZIncentivizedAd.Show ();
	}
}
