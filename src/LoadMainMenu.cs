using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash step that loads the main menu after a fixed delay.
/// </summary>
public class LoadMainMenu : MonoBehaviour
{
	
    // Use this for initialization
    void Start()
    {
        // Invoke runs on scaled time, so this waits 2 seconds of game time.
        Invoke("loadScene", 2);
	}

    void loadScene()
    {
        SceneManager.LoadScene("MainMenu");
    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
