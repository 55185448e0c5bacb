using UnityEngine;
using System.Collections;

/// <summary>
/// A rocket that waits, launches, then flies straight ahead each frame, steering toward the player
/// ship, the current enemy or the aim point.
/// </summary>
public class Rocket : MonoBehaviour {
	public float speed; //How fast the prefab moves.
	public GameObject rocketExhaust; //the smoke pefab that fires as it launches.
	public bool launched; 
	public bool fire;
	public bool fired;
	public bool isLastFiredRocketDestroyed;
	AudioSource audio;
	public float timeToWaitBeforeLaunch = 2f;	//Seconds to wait before the launch.
	public bool lockDirection = true;
	// Use this for initialization
	void Start () {
		// Overwrites any inspector value; every rocket travels at 36 units per second.
		speed = 36.0f;//This is the travel speed of the prefab.
		audio = GetComponent<AudioSource>();
	}
	/// <summary>
	/// Exhaust and sound start only after the delay, together with flight.
	/// </summary>
	IEnumerator iLaunch(){
		yield return new WaitForSeconds (timeToWaitBeforeLaunch);
		rocketExhaust.gameObject.SetActive (true); //activate the rocketExhaust prefab.
		audio.Play ();
		launched = true;
	}
	public void LaunchRocket(){
		fired = true;
		StartCoroutine (iLaunch ());
	}
	// Update is called once per frame
	void Update () {
		// fired stops LaunchRocket running again while fire stays true.
		if(fire && !fired)
			LaunchRocket();
		if(launched){
			transform.parent = null;//removes it from parent object so you can fire the other ones without this one being attached to it.
			// Rockets on layer 15 home on the player ship instead of an enemy.
			if(gameObject.layer == 15){
				isLastFiredRocketDestroyed = true;
				float distance = Vector3.Distance(transform.position, GamePlayManager.instance.playership.transform.position);
				transform.LookAt(GamePlayManager.instance.playership.transform.position);

				// Hit radius is one unit; damage is only applied while the player health bar is
				// above zero.
				if(distance < 1f){
					if(GamePlayManager.instance.playerHealth.GetComponent<UnityEngine.UI.Image>().fillAmount > 0f)
						GamePlayManager.instance.playerHealth.GetComponent<PlayerHealth>().applyDamage(0.15f);
					GameObject ce =  Instantiate(GamePlayManager.instance.continuesFire,GamePlayManager.instance.playership.transform.position,Quaternion.identity)as GameObject;
					Destroy(gameObject);
				}
			}else if(GamePlayManager.instance.currentEnemy!=null){
				isLastFiredRocketDestroyed = true;
				float distance = Vector3.Distance(transform.position, GamePlayManager.instance.currentEnemy.transform.position);
				transform.LookAt(GamePlayManager.instance.currentEnemy.transform.position); //aims the prefab at the train
				if(distance < 1f){ //when it gets within one unit it does these things then destroys the rocket.
					// Level 8 takes 0.15 of the enemy bar per hit, other levels 0.25, so four hits
					// empty it, e.g. 4 x 0.25 = 1.0.
					if(PlayerPrefs.GetInt("levelno") == 8)
						GamePlayManager.instance.currentEnemyHealth.GetComponent<EnemyHealthUI>().applyDamage(0.15f);
					else 
						GamePlayManager.instance.currentEnemyHealth.GetComponent<EnemyHealthUI>().applyDamage(0.25f);
					if(GamePlayManager.instance.currentEnemy!=null){
					GameObject ce =  Instantiate(GamePlayManager.instance.continuesFire,GamePlayManager.instance.currentEnemy.transform.position,Quaternion.identity)as GameObject;
					}
					Destroy(gameObject);
				}
			}else if(lockDirection ){
				lockDirection = false;
				transform.LookAt(GamePlayManager.instance.aimPoint.transform.position);
			}
			//the line below moves the prefab forward.
			transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
			if(GamePlayManager.instance.currentEnemy!=null){
				if(GamePlayManager.instance.currentEnemyHealth.GetComponent<UnityEngine.UI.Image>().fillAmount <= 0f
				   && isLastFiredRocketDestroyed){
						isLastFiredRocketDestroyed = false;
						Destroy(gameObject);
					}
			}else{
				if(lockDirection ){
					lockDirection = false;
					transform.LookAt(GamePlayManager.instance.aimPoint.transform.position);
				}
				// Runs every frame while there is no enemy, so removal happens about eight seconds
				// after the last such frame.
				Destroy(gameObject, 8f); //this destroys it if it doesnt hit the target after 8 seconds.
			}
			
			// When the enemy bar is empty the shared enemy references are cleared, which sends
			// later rockets down the no-target path.
			if(GamePlayManager.instance.currentEnemyHealth!=null &&
			   GamePlayManager.instance.currentEnemyHealth.GetComponent<UnityEngine.UI.Image>().fillAmount <= 0f){
				GamePlayManager.instance.currentEnemy = null;
				GamePlayManager.instance.currentEnemyHealth = null;
				Destroy(gameObject);
			}
		}
	}
}
