/*
 * Uses a UI Image's fillAmount as an enemy's health bar and drives that enemy's damage effects and
 * death sequence from it. applyDamage lowers the fill, then determinHealth picks a handler by the
 * tag of GamePlayManager.instance.currentEnemy. Between 0.75 and 0.5 the handler spawns one
 * lasting fire on the enemy, and between 0.5 and 0.25 a second. At zero it moves the enemy into
 * previousEnemy, clears currentEnemy and starts a coroutine chain: small explosions, a big
 * explosion and sound, a kill added to LevelsManager, then the wreck is hidden or destroyed. All
 * enemy, weapon and effect references live on the GamePlayManager and LevelsManager singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SWS;
public class EnemyHealthUI : MonoBehaviour {

	/// <summary>
	/// Hold the spawned fire effects so each damage band creates its fire only while its field is
	/// still null, not again on every hit in that band.
	/// </summary>
	GameObject longStayedFire;
	GameObject longStayedFire1;
    GameObject longStayedFire2;

	void Start () {

	}
	
	void Update () {


	}

	/// <summary>
	/// Health is the fill fraction, so damageValue is a fraction too: with a fill of 0.8, a damage
	/// of 0.1 leaves 0.7, which falls in the first fire band.
	/// </summary>
	public void applyDamage(float damageValue){
		
		// Unity clamps Image.fillAmount to 0..1, so heavy damage stops at exactly 0, and the
		// handlers' "<= 0" test catches it.
		this.GetComponent<Image>().fillAmount -= damageValue;
		determinHealth ();



	}





	/// <summary>
	/// Once a handler has cleared currentEnemy on death, the null guard makes later hits on the
	/// same bar do nothing, so the death sequence starts only once.
	/// </summary>
	public void determinHealth(){

		if (GamePlayManager.instance.currentEnemy != null) {

			// A tag outside these four leaves the bar lowered but triggers no effects.
			switch (GamePlayManager.instance.currentEnemy.tag) {

			case "ship":
				determineHealthForShip ();

				break;


			case "heli":
				determineHealthForHeli ();


				break;


			case "plane":
				determineHealthForPlane ();


				break;
			case "mvehicle":
				determineHealthForMilitaryVehicle ();

				break;






			}
		}
	}


	/// <summary>
	/// The bands are open: a fill of exactly 0.75 or 0.5 matches neither. A fill between 0 and 0.25
	/// matches no branch, so nothing new happens until it reaches 0.
	/// </summary>
	public void determineHealthForPlane(){


		if (this.GetComponent<Image> ().fillAmount < 0.75f && this.GetComponent<Image> ().fillAmount > 0.5f) {


			if (longStayedFire == null) {
				// The first fire sits at weapon child 0 and is parented to the enemy so it moves
				// with it.
				longStayedFire = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
				longStayedFire.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		} else if (this.GetComponent<Image> ().fillAmount < 0.5f && this.GetComponent<Image> ().fillAmount > 0.25) {


			if (longStayedFire1 == null) {
				// The second fire uses the weapon root's own position rather than a child's.
				longStayedFire1 = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.position, Quaternion.identity) as GameObject;
				longStayedFire1.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		
		}

		else if (this.GetComponent<Image> ().fillAmount <= 0) {


			// previousEnemy keeps the dying enemy for the coroutines, because currentEnemy is
			// cleared right away.
			GamePlayManager.instance.previousEnemy = GamePlayManager.instance.currentEnemy;
			GamePlayManager.instance.currentEnemy = null;


			// Turns on the falling behaviour and removes the box collider before the blasts start.
			GamePlayManager.instance.previousEnemy.GetComponent<SinkFlyingEnemies> ().enabled=true;
				Destroy (GamePlayManager.instance.previousEnemy.GetComponent<BoxCollider> ());


		// Plane timeline: small blasts at once, sinkPlane after 2 s, then the big explosion 2 s
		// later, about 4 s after death.
		StartCoroutine (this.PlaneminiBlasts());
			GamePlayManager.instance.currentEnemy = null;



		}



	}




	/// <summary>
	/// Two small explosions at weapon child 0 and the weapon root, parented to the wreck and
	/// destroyed after 5 s. Then it hands off to sinkPlane.
	/// </summary>
	IEnumerator PlaneminiBlasts(){


		GameObject clone;
		GameObject clone1;
		clone = Instantiate (GamePlayManager.instance.miniexplosion[0], GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
		clone1 = Instantiate (GamePlayManager.instance.miniexplosion[1], GamePlayManager.instance.currentEnemyWeapons.transform.position, Quaternion.identity) as GameObject;


		clone.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);
		clone1.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);


		Destroy (clone, 5f);
		Destroy (clone1, 5f);


	
		yield return new WaitForSeconds (2f);

		StartCoroutine (this.sinkPlane());

	}




	/// <summary>
	/// Finishes the plane: big explosion (removed after 1 s), blast sound if a SoundManager exists,
	/// then one kill counted and the wreck hidden.
	/// </summary>
	IEnumerator sinkPlane(){


	
		yield return new WaitForSeconds (2f);
		GameObject temp;
		temp = Instantiate (GamePlayManager.instance.bigexplosion, GamePlayManager.instance.previousEnemy.transform.position, Quaternion.identity) as GameObject;
		Destroy (temp, 1f);


		if (SoundManager.instance != null) {

			SoundManager.instance.blast.Play ();

		}


		LevelsManager.instance.currentdeadEnemy++;


		// Equality, not >=, so csmgr is turned on only by the kill that makes the count exactly
		// equal enemyLimit.
		if (LevelsManager.instance.enemyLimit == LevelsManager.instance.currentdeadEnemy) {

			GamePlayManager.instance.csmgr.SetActive (true);


		}
		GamePlayManager.instance.previousEnemy.SetActive (false);

		GamePlayManager.instance.currentEnemy = null;




	}






	/// <summary>
	/// Same fire bands as the plane. On death this keeps the collider but disables it, and runs one
	/// coroutine with a single 2 s wait.
	/// </summary>
	public void determineHealthForMilitaryVehicle(){


		if (this.GetComponent<Image> ().fillAmount < 0.75f && this.GetComponent<Image> ().fillAmount > 0.5f) {


			if (longStayedFire == null) {
				longStayedFire = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
				longStayedFire.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		} else if (this.GetComponent<Image> ().fillAmount < 0.5f && this.GetComponent<Image> ().fillAmount > 0.25) {


			if (longStayedFire1 == null) {
				longStayedFire1 = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.position, Quaternion.identity) as GameObject;
				longStayedFire1.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}


		}

		else if (this.GetComponent<Image> ().fillAmount <= 0) {


			GamePlayManager.instance.previousEnemy = GamePlayManager.instance.currentEnemy;
			GamePlayManager.instance.currentEnemy = null;


			// Disabling the collider, unlike the flying types, leaves the component on the object.
			GamePlayManager.instance.previousEnemy.GetComponent<BoxCollider>().enabled=false;


			StartCoroutine (this.MilitaryVehicleBlasts());

			GamePlayManager.instance.currentEnemy = null;

		}



	}




	/// <summary>
	/// Small blasts at once, then after 2 s the big explosion, sound, kill count and hiding. The
	/// whole death takes about 2 s.
	/// </summary>
	IEnumerator MilitaryVehicleBlasts(){
		Debug.Log ("mini blast");


		GameObject clone;
		GameObject clone1;
		clone = Instantiate (GamePlayManager.instance.miniexplosion[0], GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
		clone1 = Instantiate (GamePlayManager.instance.miniexplosion[1], GamePlayManager.instance.currentEnemyWeapons.transform.position, Quaternion.identity) as GameObject;

		clone.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);
		clone1.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);


		Destroy (clone, 5f);
		Destroy (clone1, 5f);


		yield return new WaitForSeconds (2f);

		GameObject temp;
		temp = Instantiate (GamePlayManager.instance.bigexplosion, GamePlayManager.instance.previousEnemy.transform.position, Quaternion.identity) as GameObject;
		Destroy (temp, 1f);


		if (SoundManager.instance != null) {
			Debug.Log ("blast sound");
			SoundManager.instance.blast.Play ();

		}

		LevelsManager.instance.currentdeadEnemy++;


		if (LevelsManager.instance.enemyLimit == LevelsManager.instance.currentdeadEnemy) {

			GamePlayManager.instance.csmgr.SetActive (true);


		}


		GamePlayManager.instance.previousEnemy.SetActive (false);

		GamePlayManager.instance.currentEnemy = null;

	}



	/// <summary>
	/// Same bands and death handling as the plane, using the heli's own coroutine chain with the
	/// same 2 s + 2 s timing.
	/// </summary>
	public void determineHealthForHeli(){


		if (this.GetComponent<Image> ().fillAmount < 0.75f && this.GetComponent<Image> ().fillAmount > 0.5f) {


			if (longStayedFire == null) {
			longStayedFire = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
			longStayedFire.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		} else if (this.GetComponent<Image> ().fillAmount < 0.5f && this.GetComponent<Image> ().fillAmount > 0.25) {


			if (longStayedFire1 == null) {
			longStayedFire1 = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.position, Quaternion.identity) as GameObject;
			longStayedFire1.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		
		}

		else if (this.GetComponent<Image> ().fillAmount <= 0) {


			GamePlayManager.instance.previousEnemy = GamePlayManager.instance.currentEnemy;
			GamePlayManager.instance.currentEnemy = null;


			// Enables sinking for the heli and removes its collider so it takes no further hits
			// while falling.
			GamePlayManager.instance.previousEnemy.GetComponent<SinkFlyingEnemies> ().enabled=true;
				Destroy (GamePlayManager.instance.previousEnemy.GetComponent<BoxCollider> ());


			StartCoroutine (this.heliminiBlasts());
			GamePlayManager.instance.currentEnemy = null;



		}



	}




	/// <summary>
	/// Spawns two short-lived blasts on the wreck, then starts sinkHeli after 2 s.
	/// </summary>
	IEnumerator heliminiBlasts(){


		GameObject clone;
		GameObject clone1;
		clone = Instantiate (GamePlayManager.instance.miniexplosion[0], GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
		clone1 = Instantiate (GamePlayManager.instance.miniexplosion[1], GamePlayManager.instance.currentEnemyWeapons.transform.position, Quaternion.identity) as GameObject;


		clone.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);
		clone1.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);


		Destroy (clone, 5f);
		Destroy (clone1, 5f);


		yield return new WaitForSeconds (2f);

		StartCoroutine (this.sinkHeli());

	}
	 


	/// <summary>
	/// After a further 2 s: big explosion, sound, kill count, csmgr check, then hides the heli.
	/// </summary>
	IEnumerator sinkHeli(){


	
		yield return new WaitForSeconds (2f);
		GameObject temp;
		temp = Instantiate (GamePlayManager.instance.bigexplosion, GamePlayManager.instance.previousEnemy.transform.position, Quaternion.identity) as GameObject;
		Destroy (temp, 1f);


		if (SoundManager.instance != null) {

			SoundManager.instance.blast.Play ();

		}


		LevelsManager.instance.currentdeadEnemy++;


		if (LevelsManager.instance.enemyLimit == LevelsManager.instance.currentdeadEnemy) {

			GamePlayManager.instance.csmgr.SetActive (true);


		}
		GamePlayManager.instance.previousEnemy.SetActive (false);

		GamePlayManager.instance.currentEnemy = null;




	}



	/// <summary>
	/// Ship fires use weapon children 0 and 1, and death adds a third fire at child 2. So the
	/// ship's weapon object needs at least three children.
	/// </summary>
	public void determineHealthForShip(){

		if (this.GetComponent<Image> ().fillAmount < 0.75f && this.GetComponent<Image> ().fillAmount > 0.5f) {


			if (longStayedFire == null) {
			longStayedFire = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
			longStayedFire.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		} else if (this.GetComponent<Image> ().fillAmount < 0.5f && this.GetComponent<Image> ().fillAmount > 0.25) {


			if (longStayedFire1 == null) {
			// Unlike the other types, the second ship fire sits at weapon child 1.
			longStayedFire1 = Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.GetChild(1).transform.position, Quaternion.identity) as GameObject;
			longStayedFire1.transform.SetParent (GamePlayManager.instance.currentEnemy.transform);
			}

		
		}

		else if (this.GetComponent<Image> ().fillAmount <= 0) {


			GamePlayManager.instance.previousEnemy = GamePlayManager.instance.currentEnemy;
			GamePlayManager.instance.currentEnemy = null;


			GameObject temp2;


			// This fire is parented to previousEnemy because currentEnemy was cleared just above.
			temp2 =Instantiate (GamePlayManager.instance.continuesFire, GamePlayManager.instance.currentEnemyWeapons.transform.GetChild(2).transform.position, Quaternion.identity) as GameObject;

			temp2.transform.SetParent(GamePlayManager.instance.previousEnemy.transform);
				Destroy (GamePlayManager.instance.previousEnemy.GetComponent<BoxCollider> ());


		StartCoroutine (this.shipminiBlasts());
			GamePlayManager.instance.currentEnemy = null;



		}



	}



	/// <summary>
	/// Three small blasts, one per weapon child 0 to 2, using miniexplosion entries 0 to 2. Then
	/// sinkShip after 2 s.
	/// </summary>
	IEnumerator shipminiBlasts(){


		GameObject clone;
		GameObject clone1;
		GameObject clone2;
		clone = Instantiate (GamePlayManager.instance.miniexplosion[0], GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (0).transform.position, Quaternion.identity) as GameObject;
		clone1 = Instantiate (GamePlayManager.instance.miniexplosion[1], GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (1).transform.position, Quaternion.identity) as GameObject;
		clone2 = Instantiate (GamePlayManager.instance.miniexplosion[2], GamePlayManager.instance.currentEnemyWeapons.transform.GetChild (2).transform.position, Quaternion.identity) as GameObject;

		clone.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);
		clone1.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);
		clone2.transform.SetParent (GamePlayManager.instance.previousEnemy.transform);


		Destroy (clone, 5f);
		Destroy (clone1, 5f);
		Destroy (clone2, 5f);

		yield return new WaitForSeconds (2f);
		StartCoroutine (this.sinkShip());
		
	}


	/// <summary>
	/// The big explosion and sound come first here. After 1.5 s the ship's animation plays for its
	/// clip length, then SinkshipEnemies takes over.
	/// </summary>
	IEnumerator sinkShip(){




		GameObject temp;
		temp = Instantiate (GamePlayManager.instance.bigexplosion, GamePlayManager.instance.previousEnemy.transform.position, Quaternion.identity) as GameObject;
		Destroy (temp, 1f);

		if(SoundManager.instance!=null){

			SoundManager.instance.blast.Play ();
		}


		yield return new WaitForSeconds (1.5f);

		GamePlayManager.instance.previousEnemy.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (GamePlayManager.instance.previousEnemy.GetComponent<Animation> ().clip.length);
		GamePlayManager.instance.previousEnemy.GetComponent<Animation> ().Stop ();
		GamePlayManager.instance.previousEnemy.GetComponent<SinkshipEnemies> ().enabled = true;
		yield return new WaitForSeconds (5f);
		// The kill is counted 5 s after sinking starts. With a 3 s clip that is 1.5 + 3 + 5 = 9.5
		// s after sinkShip begins.
		LevelsManager.instance.currentdeadEnemy++;


		if (LevelsManager.instance.enemyLimit == LevelsManager.instance.currentdeadEnemy) {

			GamePlayManager.instance.csmgr.SetActive (true);


		}

		// Destroys the ship's parent object rather than just hiding the ship, so the whole
		// hierarchy goes.
		Destroy (GamePlayManager.instance.previousEnemy.transform.parent.gameObject);


	}






}
