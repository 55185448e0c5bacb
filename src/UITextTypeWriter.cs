/*
 * Types the current level's objective into a Text one letter at a time, then lets the player leave
 * the objective panel. Start picks an objective and starts PlayText only when the parent is named
 * ObjectivePanel. PlayText appends letters and enables the skip button when it is done.
 * skipObjectives activates the level, hides the panel and starts the timer and the music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour {
    public Text txt;

    public string story;

    public AudioClip clip1;
    private int counterObjv;
    public string[] objectiveArray;
    public GamePlayManager gpmanager;
    public GameObject nextbtn;
    public GameObject skipbtn;
	// Use this for initialization
	void Start () {
        skipbtn.GetComponent<Button>().interactable = false;
        txt = GetComponent<Text>();
        txt.text = string.Empty;

        if (gameObject.transform.parent.name.Equals("ObjectivePanel"))
        {
            // Levels 1 to 10 each get a one-line objective. Any other level keeps the
            // objectiveArray set in the inspector, and if that holds nothing, reading element 0
            // throws.
            switch (PlayerPrefs.GetInt("levelno"))
            {
                case 1:
                    objectiveArray = new string[] {"Go and destroy one enemy ship."};
                    break;
                case 2:
                    objectiveArray = new string[] { "Destroy 1 enemy ship and 1 battleship helicopter." };
                    break;
                case 3:
                    objectiveArray = new string[] { "Destroy 2 enemy ships and a fighter plane that are patrolling at different locations on sea."};
                    break;
                case 4:
                    objectiveArray = new string[] { "Ships helicopters and fighter plane are protecting base, You have to destroy ships and battleship helicopter." };
                    break;
                case 5:
                    objectiveArray = new string[] { "Destroy fighter plane and enemy vehicles that are patrolling in base."};
                    break;
                case 6:
                    objectiveArray = new string[] { "Go find and destroy all the enemy ships." };
                    break;
                case 7:
                    objectiveArray = new string[] { "Go and destroy fighter plane, helicopter and enemy vehicles."};
                    break;
                case 8:
                    objectiveArray = new string[] { "Destroy big giant tank at enemy base."};
                    break;
                case 9:
                    objectiveArray = new string[] { "Destroy 5 ships and 2 battleship helicopters and a fighter plane." };
                    break;
                case 10:
                    objectiveArray = new string[] { "Destroy 3 enemy vehicles, 5 ships 2 battleship helicopters and a fighter plane."};
                    break;
                default:
                    break;
            }

            story = objectiveArray[0];

            txt.text = string.Empty;
            // The coroutine is started by name, so it can also be stopped by name. The skip button
            // stays non-interactable whenever this branch is not taken.
            StartCoroutine("PlayText");
        }
    }

    public IEnumerator PlayText()
    {
        foreach (char letter in story)
        {
            txt.text += letter;
            // At 0.03 seconds per letter, a 30-letter objective takes about 0.9 seconds. The
            // writing sound plays after each wait.
            yield return new WaitForSeconds(0.03f);
            if (SoundManager.instance != null)
            {
                SoundManager.instance.writing.Play();
            }
        }
        skipbtn.GetComponent<Button>().interactable = true;

    }
    public void skipObjectives()
    {
        int value = PlayerPrefs.GetInt("levelno");

        // levelsArray is indexed from 0 while levels start at 1, so level 3 activates element 2. A
        // levelno of 0 gives index -1, which throws.
        gpmanager.lvlmanager.levelsArray[value - 1].SetActive(true);
        gameObject.transform.parent.gameObject.SetActive(false);
        counterObjv = 0;
        gpmanager.timer.SetActive(true);
        if (SoundManager.instance != null)
        {
            Debug.Log("soundmanager");
            SoundManager.instance.effectsButton.Play();
            SoundManager.instance.musicSource.gameObject.GetComponent<AudioSource>().enabled = true;
        }
    }
}
