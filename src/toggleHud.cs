using UnityEngine;

/// <summary>
/// X toggles the canvas; two buttons load the named scenes.
/// </summary>
public class toggleHud : MonoBehaviour {
	public GameObject Canvas;
	public bool canvasOn=true;//boolean to turn it off.
	// Use this for initialization
	void Start () {
	
	}
	public void loadTextureLevel1(){//function for a button to load a test texture scene.
		Application.LoadLevel("DesignTest");
	}
	public void loadTextureLevel2(){//function for a button to load a test texture scene.
		Application.LoadLevel("designTest2");
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("x")){//if you press the x key, the canvas toggles.
			canvasOn = !canvasOn;
		}
		// Applied every frame, so any other change to the canvas's active state is overridden on
		// the next frame.
		if(canvasOn){
			Canvas.gameObject.SetActive(true);
		}
		if(!canvasOn){
			Canvas.gameObject.SetActive(false);
		}
	}
}
