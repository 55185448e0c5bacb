/*
 * Sets up the level stored in PlayerPrefs levelno when the gameplay scene starts. It activates the
 * player's army base, moves the player ship to that level's spawn point, enables that level's
 * object group and sets enemyLimit. Some levels also set the Timer's minute count. A static
 * instance set in Awake gives other scripts access to enemyLimit and the counters.
 */
using UnityEngine;


public class LevelsManager : MonoBehaviour
{
    //object holder 
    public GameObject[] levelsArray;

	// levels position
	public GameObject[] levelsposition;
	//level enemy limits
	public int enemyLimit = 0;

	// the current dead enemy
	public int currentdeadEnemy = 0;

    //single instance
    public static LevelsManager instance;
	public int currentEnemyWave = 0;



    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Start runs after the Awake calls of the scene's objects, so GamePlayManager.instance is
    /// already set.
    /// </summary>
    void Start()
    {
		currentdeadEnemy = 0;
		// set player army active
		if (PlayerPrefs.GetInt ("levelno") <= 5) 
		{
			// Levels 1 to 5 use army base 0 and later levels use base 1. A levelno of 0 also takes
			// base 0.
			GamePlayManager.instance.armyBase [0].SetActive (true);
		} 
		else 
		{
			GamePlayManager.instance.armyBase[1].SetActive(true);

		}
		// load the enemy
        loadLevel();
    }
    
    public void loadLevel()
    {
		// assign enemy limit for each level
		// reassign the player ships
		switch (PlayerPrefs.GetInt ("levelno")) {
		
		// Level n uses index n-1 of levelsposition and levelsArray, so each array needs 10
		// entries. Levels 4, 6, 9 and 10 also set the timer to 7, 9, 13 and 14 minutes.
		case 1:
			enemyLimit = 1;
			GamePlayManager.instance.playership.transform.position = levelsposition [0].transform.position;
			levelsArray [0].SetActive (true);
			break;
		case 2:
			enemyLimit = 2;
			GamePlayManager.instance.playership.transform.position = levelsposition [1].transform.position;
			levelsArray [1].SetActive (true);
			break;
		case 3:
			enemyLimit = 3;
			GamePlayManager.instance.playership.transform.position = levelsposition [2].transform.position;
			levelsArray [2].SetActive (true);
			break;
		case 4:
			enemyLimit = 5;
			GamePlayManager.instance.timer.GetComponent<Timer> ().minute = 7;
			GamePlayManager.instance.playership.transform.position = levelsposition [3].transform.position;
			levelsArray [3].SetActive (true);
			break;
		case 5:
			enemyLimit = 4;
			GamePlayManager.instance.playership.transform.position = levelsposition [4].transform.position;
			levelsArray [4].SetActive (true);
			break;
		case 6:
			enemyLimit = 5;
			GamePlayManager.instance.playership.transform.position = levelsposition [5].transform.position;
			levelsArray [5].SetActive (true);
			GamePlayManager.instance.timer.GetComponent<Timer> ().minute = 9;
			break;
		case 7:
			enemyLimit = 6;
			GamePlayManager.instance.playership.transform.position = levelsposition [6].transform.position;
			levelsArray [6].SetActive (true);
			break;
		case 8:
			enemyLimit = 1;
			GamePlayManager.instance.playership.transform.position = levelsposition [7].transform.position;
			levelsArray [7].SetActive (true);
			break;
		case 9:
			enemyLimit = 8;
			GamePlayManager.instance.timer.GetComponent<Timer> ().minute = 13;
			GamePlayManager.instance.playership.transform.position = levelsposition [8].transform.position;
			levelsArray [8].SetActive (true);
			break;
		case 10:
			enemyLimit = 11;
			GamePlayManager.instance.timer.GetComponent<Timer> ().minute = 14;
			GamePlayManager.instance.playership.transform.position = levelsposition [9].transform.position;
			levelsArray [9].SetActive (true);
			break;
		// A levelno outside 1 to 10 leaves the ship in place, activates no level and keeps
		// enemyLimit unchanged.
		default:
			break;
		}


	}

 

	// Update is called once per frame
	void Update ()
	{
	}
}
