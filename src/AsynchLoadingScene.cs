/*
 * Hides the banner ad, then loads the gameplay scene asynchronously and logs once loading
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class AsynchLoadingScene : MonoBehaviour
{
	IEnumerator Start()
	{
		MoPubAds.hideBanner();
		AsyncOperation async = Application.LoadLevelAsync("GamePlayScene");
		yield return async;
		Debug.Log("Loading complete");
	}
}
