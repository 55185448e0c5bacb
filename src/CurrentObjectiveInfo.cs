/*
 * Sets the attached Text to the objective description for the level number saved under the
 * "levelno" player preference, once when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentObjectiveInfo : MonoBehaviour
{
    /// <summary>
    /// Each case fetches the Text component again, so the object must carry one; otherwise
    /// GetComponent returns null and setting text throws.
    /// </summary>
    void Start()
    {
        // Only levels 1 to 10 have a description; any other value, including 0 when the key was
        // never saved, leaves the Text as it was.
        switch (PlayerPrefs.GetInt("levelno")) { 
            case 1:
                GetComponent<Text>().text = "Go and destroy one enemy ship.";
                break;
            case 2:
                GetComponent<Text>().text = "Destroy 1 enemy ship and 1 battleship helicopter.";
                break;
			case 3:
                GetComponent<Text>().text = "Destroy 2 enemy ships and a fighter plane that are patrolling at different locations on sea.";
                break;
			case 4:
                GetComponent<Text>().text = "Ships helicopters and fighter plane are protecting base, You have to destroy ships and battleship helicopter.";
                break;
			case 5:
                GetComponent<Text>().text = "Destroy fighter plane and enemy vehicles that are patrolling in base.";
                break;
			case 6:
                GetComponent<Text>().text = "Go find and destroy all the enemy ships.";
                break;
			case 7:
                GetComponent<Text>().text = "Go and destroy fighter plane, helicopter and enemy vehicles.";
                break;
			case 8:
                GetComponent<Text>().text = "Destroy big giant tank at enemy base.";
                break;
			case 9:
                GetComponent<Text>().text = "Destroy 5 ships and 2 battleship helicopters and a fighter plane.";
                break;
			case 10:
                GetComponent<Text>().text = "Destroy 3 enemy vehicles, 5 ships 2 battleship helicopters and a fighter plane.";
                break;
        }
    }
    /// <summary>
    /// Update is empty; the objective is written only in Start.
    /// </summary>
    void Update()
    {
    }
}
