/*
 * Makes an enemy aim and fire at the player ship whenever any collider on the chosen layers is
 * within 60 units, and stand down when none are. Awake gathers the weapon objects, by enemy type,
 * into a null-terminated array and sets the firing period. Each frame in range, Update pauses or
 * resumes spline movement, aims, and fires once per firing window. getFireDelay opens each new
 * window and damages the player by 0.01. When the area empties, movement resumes and the guns are
 * stopped.
 */
using UnityEngine;
using SWS;
using UnityEngine.UI;



public class EnemyRayCast : MonoBehaviour {



	/// <summary>
	/// Fixed at 20 slots. Filled from index 0 by Awake, and the loops stop at the first null slot.
	/// </summary>
	public GameObject[] enemyweapons;
	int weaponCounter;
	public Component[] flakeGun;
	public Component[] droneGun;
	Component[] rocket;
	Component missile;
	/// <summary>
	/// With the default of 0 no layer matches, so the overlap test finds nothing.
	/// </summary>
	public LayerMask mask = 0;
	/// <summary>
	/// Seconds gathered toward the next firing window. It is reset to 0 each time it passes
	/// fireDelay.
	/// </summary>
	float totalDelay;
	float fireDelay;
	bool isfirestopped;
	/// <summary>
	/// True means a shot may go out this window. It drops after firing and returns when
	/// getFireDelay starts a new window or the enemy loses its targets.
	/// </summary>
	bool isLockFire = true;


	void Awake(){
		// Weapons are looked up under child 0. Helis use drone guns; planes and an object named
		// "m551" use rockets; anything else uses flak guns.
		enemyweapons = new GameObject[20];

		if (gameObject.CompareTag("heli")) {
			droneGun = gameObject.transform.GetChild (0).transform.GetComponentsInChildren<simpleFireDrone> ();

			foreach(Component d in droneGun){
				enemyweapons [weaponCounter] = d.gameObject;
				weaponCounter++;
			}


		} else if (gameObject.CompareTag("plane")) {

			rocket = gameObject.transform.GetChild (0).transform.GetComponentsInChildren<RocketFire> ();

			foreach(Component d in rocket){
				enemyweapons [weaponCounter] = d.gameObject;
				weaponCounter++;
			}

		} else if (gameObject.name.Equals ("m551")) {


			rocket = gameObject.transform.GetChild (0).transform.GetComponentsInChildren<RocketFire> ();

			foreach(Component d in rocket){
				enemyweapons [weaponCounter] = d.gameObject;
				weaponCounter++;
			}

		} else {
			flakeGun = gameObject.transform.GetChild (0).transform.GetComponentsInChildren<simpleFireFlak> ();

			foreach(Component d in flakeGun){
				enemyweapons [weaponCounter] = d.gameObject;
				weaponCounter++;
			}

		}


		if (gameObject.name.Equals ("m551") || gameObject.CompareTag ("plane")) {

			// Rockets fire every 3 s; flak and drone guns every 0.48 s.
			fireDelay = 3f;
		} else {
			fireDelay=0.48f;
		}


	}



	void Update () {



		if (this.gameObject.activeSelf) {



			// Physics.OverlapSphere returns every collider on the masked layers within 60 units of
			// this enemy.
			Collider[] hitColliders = Physics.OverlapSphere (transform.position, 60f, mask.value);


			// The body runs once per frame while any collider is in range, however many there are.
			if (hitColliders.Length > 0) {


					isfirestopped = true;



					float distance = Vector3.Distance (transform.position, GamePlayManager.instance.playership.transform.position);


					if (gameObject.CompareTag ("heli")) {
						// A heli resumes its own path once within 10 units of the player and holds
						// still farther out. Other ground and sea enemies pause their parent's
						// path while in range. Planes never stop.
						if (distance < 10f) {

							if (GetComponent<splineMove> () != null) {
								GetComponent<splineMove> ().Resume ();
							}


						} else if (GetComponent<splineMove> () != null) {

							GetComponent<splineMove> ().Pause ();
						}
					} else if (!gameObject.CompareTag ("plane")) {

						if (transform.parent.GetComponent<SWS.splineMove> () != null) {

						
							transform.parent.GetComponent<SWS.splineMove> ().Pause ();
						}
					}
					// Scans until the first empty slot. Awake's null-terminated filling provides
					// one only while fewer than 20 weapons are found.
					for (int j = 0; enemyweapons [j] != null; j++) {


						if (gameObject.CompareTag ("heli")) { 

							if (distance > 10f) {


								// Farther than 10 units, a heli turns its whole body toward the
								// player. Other types turn each weapon instead.
								transform.LookAt (GamePlayManager.instance.playership.transform.position);
							}
						} else if (gameObject.name.Equals ("m551")) {

							enemyweapons [j].gameObject.transform.LookAt (GamePlayManager.instance.playership.transform.position);

						} else if (!gameObject.CompareTag ("plane")) {
							enemyweapons [j].gameObject.transform.LookAt (GamePlayManager.instance.playership.transform.position);


						}






						// Health is read from the EnemyHealthUI bar under child 1. Firing goes on
						// only while its fill is above zero.
						if (gameObject.transform.GetChild (1).transform.GetComponentInChildren<EnemyHealthUI> ().gameObject.GetComponent<Image> ().fillAmount > 0) {


							// A shot goes out 0.15 s before the window ends. For flak, 0.48 - 0.15
							// = 0.33 s. The first weapon to get here drops the lock, so one firing
							// call is made per window, or two for flak (slots j and j + 1).
							if (isLockFire && totalDelay >= fireDelay - 0.15f) {
								isLockFire = false;

								if (gameObject.CompareTag ("heli")) {
									gameObject.GetComponent<AudioSource> ().enabled = true;
									if (droneGun [j].CompareTag ("dg")) {

										enemyweapons [j].GetComponent<simpleFireDrone> ().fireDrone ();
									}
								} else if (gameObject.CompareTag ("plane")) {
									Debug.Log ("plane");
									enemyweapons [j].GetComponent<RocketFire> ().fireRocket ();

								} else if (gameObject.name.Equals ("m551")) {
									enemyweapons [j].GetComponent<RocketFire> ().fireRocket ();

								} else {

									if (enemyweapons [j] != null) {
										enemyweapons [j].GetComponent<simpleFireFlak> ().fireFlak ();
									}


									if (enemyweapons [j + 1] != null) {
										enemyweapons [j + 1].GetComponent<simpleFireFlak> ().fireFlak ();
									}


								}



							} 




						} else {


							// A dead enemy disables this component, so Update stops after the rest
							// of this loop has told each gun to stop.
							GetComponent<EnemyRayCast> ().enabled = false;

							if (gameObject.CompareTag ("heli")) {

								gameObject.GetComponent<AudioSource> ().enabled = false;
								if (droneGun [j].CompareTag ("dg")) {

									enemyweapons [j].GetComponent<simpleFireDrone> ().stopFiringDrone ();
								}
							} else if (gameObject.CompareTag ("plane")) {


								// Rockets are left alone on death and the loop moves to the next
								// weapon.
								continue;


							} else if (gameObject.name.Equals ("m551")) {
								Debug.Log (gameObject.tag);





							}else{

								if (enemyweapons [j] != null) {
										enemyweapons [j].GetComponent<simpleFireFlak> ().stopFiringFlak ();
									}


									if (enemyweapons [j + 1] != null) {
										enemyweapons [j + 1].GetComponent<simpleFireFlak> ().stopFiringFlak ();
									}

								
							}

						}





					}

				// Runs once per frame while anything is in range, not once per weapon.
				getFireDelay ();



			}
			// Nothing in range: resume whichever path was paused above.
			if (hitColliders.Length == 0) {



				if (gameObject.CompareTag ("heli")) {
					if (this.gameObject.activeSelf && GetComponent<splineMove> () != null) {
						GetComponent<splineMove> ().Resume ();
					}
				} else if (!gameObject.CompareTag ("plane")) {
					if (this.gameObject.activeSelf && transform.parent.GetComponent<SWS.splineMove> () != null) {
						transform.parent.GetComponent<SWS.splineMove> ().Resume ();
					}
				}



				for (int j = 0; j<enemyweapons.Length && enemyweapons [j] != null; j++) {


					GameObject temp;

					if(enemyweapons [j].gameObject.name.Equals("RocketBarrageParent")){
						temp = enemyweapons [j].gameObject;
					}else{
						temp=  enemyweapons [j].transform.GetChild (0).gameObject;



					// Only if a shot went out in the current window: rearm and stop the guns that
					// fired. Rockets are allowed to finish.
					if (isLockFire == false) {

						isLockFire = true;



						if (gameObject.CompareTag ("heli")) { 
							if (droneGun [j].CompareTag ("dg")) {

								enemyweapons [j].GetComponent<simpleFireDrone> ().stopFiringDrone ();
							}
						} else if (gameObject.CompareTag ("plane")) { 

							//rocket firing continue.
						} else if (gameObject.name.Equals ("m551")) { 

							//rocket firing continue.
						}else{
							if (enemyweapons [j] != null) {
								enemyweapons [j].GetComponent<simpleFireFlak> ().stopFiringFlak ();
							}

							if (enemyweapons [j + 1] != null) {
								enemyweapons [j + 1].GetComponent<simpleFireFlak> ().stopFiringFlak ();
							}
						}

						



					}
					}

				}



				// Set on every in-range frame, so the first empty frame after contact stops every
				// drone and flak gun once.
				if (isfirestopped) {


					isfirestopped = false;



					foreach (Component d in droneGun) {


						d.GetComponent<simpleFireDrone> ().stopFiringDrone ();
					} 




					foreach (Component d in flakeGun) {


						d.GetComponent<simpleFireFlak> ().stopFiringFlak ();
					} 


				}




			}

		}
	}




	/// <summary>
	/// Advances the firing window by this frame's time. At 60 fps a 3 s window closes after about
	/// 181 frames. Each close rearms firing and takes 0.01 off the player's health bar, so a full
	/// bar of 1 lasts 100 windows.
	/// </summary>
	void getFireDelay(){


		totalDelay += Time.deltaTime;

		if (totalDelay > fireDelay) {
			totalDelay = 0;
			isLockFire = true;


			if (GamePlayManager.instance.playerHealth.GetComponent<Image> ().fillAmount > 0) {
				GamePlayManager.instance.playerHealth.GetComponent<PlayerHealth> ().applyDamage (0.01f);
			}
		}

	}





	void OnDrawGizmos(){

	}
}
