using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{

    GamePlayManager gpManager;
  
    /// <summary>
    /// The time shown is minute followed by countdown seconds, so the defaults give 2 minutes plus
    /// 60 seconds, three minutes in all.
    /// </summary>
    public int countdown = 60;
    public int minute = 2;
	
	// Use this for initialization
	public void Start () 
    {
        gpManager = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
        InvokeRepeating("timerCountDown", 1.0f, 1.0f);

	}
    void timerCountDown()
    {
        if (countdown > 0)
        {
            countdown --;
            // Seconds are not zero-padded, so the label reads "1 : 5" rather than "1 : 05".
            gameObject.GetComponent<Text>().text = minute.ToString() + " : " + countdown.ToString();
        }
        else
        {
            // When a minute runs out, the next tick starts the next minute at 59 seconds and
            // redraws the label.
            if(minute <= 0 && countdown <= 0)
                {
           gpManager.levelFail();
           CancelInvoke();
            }
            else
            {
            minute--;
            countdown = 59;
            gameObject.GetComponent<Text>().text = minute.ToString() + " : " + countdown.ToString();
            }
        }
    }
	// Update is called once per frame
	void Update () {
		
	}
}
