/*
 * Shows a level-specific message in a UI Text one character at a time, then on some levels hands
 * control back from the cutscene. Awake stores this component in the static instance. Start picks
 * a message and a soldier image from the saved "levelno", copies the message into story and clears
 * the text. The PlayText coroutine types story back out, waits, and for levels 3, 8 and 9 switches
 * the UI panels and calls levelSuccess.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class threatText : MonoBehaviour
{
    public Text txt;
    public string story;
    public GameObject[] soldiersImg;
    /// <summary>
    /// Set in Awake; if several exist, the last to wake wins.
    /// </summary>
    public static threatText instance;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        txt = GetComponent<Text>();
        txt.text = string.Empty;
        // Levels without a case leave the text empty, so PlayText types nothing and only waits.
        switch(PlayerPrefs.GetInt("levelno"))
        {
            case 3:
                // soldiersImg needs at least three entries; levels 3 and 8 share the first.
                soldiersImg[0].SetActive(true);
                txt.text = "The Fighter plane and the friendly battleship is about to be destroyed and they are going to die.";
                break;
            case 5:
                soldiersImg[1].SetActive(true);
                txt.text = "we have been defeated by the daring battleship. It is up to you now to destroy this annoying threat. GOOD LUCK!!";
                break;
            case 8:
                soldiersImg[0].SetActive(true);
                txt.text = "The threat has breached my tank. I repeat the threat has breached my tank, and the tank is about to explode.";
                break;
            case 9:
                soldiersImg[2].SetActive(true);
                txt.text = "If you got.... what it takes, I challenge you to come to my army base. You will not survive... mwahahahahahahaha";
                break;
            case 10:
                soldiersImg[2].SetActive(true);
                txt.text = "This is not the end, Until next time, me and my companions will anhilate you. mwhahahahahaa.....” ";
                break;            
        }

        // The message goes into story and the Text is cleared so that the coroutine can rebuild
        // it.
        story = txt.text;
        txt.text = string.Empty;
        // Started by name, so the string must match the coroutine method.
        StartCoroutine("PlayText");
    }
    public IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            // Each character waits 0.03 s, about 33 characters per second, before the writing
            // sound plays.
            yield return new WaitForSeconds(0.03f);
            if (SoundManager.instance != null)
            {
                SoundManager.instance.writing.Play();
            }
        }
        yield return new WaitForSeconds(8f);
        

        // Levels 5 and 10 end here without changing the UI or reporting success.
        if (PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 8 || PlayerPrefs.GetInt("levelno") == 9)
        {
            CutsceneManager.instance.main_UI.SetActive(true);
            CutsceneManager.instance.cutSceneUI.SetActive(false);
            GamePlayManager.instance.levelSuccess();
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
