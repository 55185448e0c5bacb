/*
 * Reads the saved levelno at Start and branches on 1 to 10, with a default for any other value.
 * Every branch, the default included, only breaks, so Start changes nothing in the scene.
 */
using UnityEngine;

public class SetPlayerStartPosition : MonoBehaviour {
	public GamePlayManager gpManager;
	// Use this for initialization
	void OnEnable(){
	}
	void Start () {

        switch (PlayerPrefs.GetInt("levelno")) {
            case 1:
            break;
        case 2:
            break;
        case 3:
            break;
        case 4:
            break;
        case 5:
            break;
        case 6:
            break;
        case 7:
            break;
        case 8:
            break;
        case 9:
            break;
        case 10:
            break;

        default:
            break;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
