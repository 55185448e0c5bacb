/*
 * Tracks the player's health as the fill of an Image on this object and turns damage into visible
 * wreckage on the player ship. applyDamage lowers the fill, then picks one band from the result.
 * Each of three fire effects is spawned at most once and parented to the ship so it moves with it.
 * A fill at zero also spawns three short-lived explosions and starts bigBlast, which ends the
 * level after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerHealth : MonoBehaviour {

    private float currenthealth;                                     
    private GameObject longStayedFire = null;													
    private GameObject longStayedFire1 = null;
    private GameObject longStayedFire2 = null;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void applyDamage(float damageValue)
    {


        // Image.fillAmount is clamped to the range 0 to 1. Once it reaches zero it stays there,
        // and each further hit lands in the last branch again.
        GetComponent<Image>().fillAmount -= damageValue;

        // The bands are open at their ends, so a fill of exactly 0.75, 0.5 or 0.25, or anything
        // between 0 and 0.25, spawns nothing. A big hit can skip a band: 0.8 minus 0.6 gives 0.2,
        // and no fire appears.
        if (GetComponent<Image>().fillAmount < 0.75f && GetComponent<Image>().fillAmount > 0.5f)
        {
            if (longStayedFire == null)
            {

                longStayedFire = Instantiate(GamePlayManager.instance.continuesFire, GamePlayManager.instance.machineGuns.transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
                longStayedFire.transform.SetParent(GamePlayManager.instance.playership.transform);
                if (SoundManager.instance != null)
                {
                    SoundManager.instance.smallblast.Play();
                }
            }
        }

        else if (GetComponent<Image>().fillAmount < 0.5f && GetComponent<Image>().fillAmount > 0.25)
        {
            if (longStayedFire1 == null) {

                longStayedFire1 = Instantiate(GamePlayManager.instance.continuesFire, GamePlayManager.instance.rocket.transform.position, Quaternion.identity) as GameObject;
                longStayedFire1.transform.SetParent(GamePlayManager.instance.playership.transform);
                if (SoundManager.instance != null)
                {
                    SoundManager.instance.smallblast.Play();
                }
            }
        }
        else if(GetComponent<Image>().fillAmount <= 0)
        {
            if (longStayedFire2 == null) {
                longStayedFire2 = Instantiate(GamePlayManager.instance.continuesFire, GamePlayManager.instance.missile.transform.position, Quaternion.identity) as GameObject;
                longStayedFire2.transform.SetParent(GamePlayManager.instance.playership.transform);
            }

            // These three explosions are spawned on every hit at zero, unlike the one-time fires,
            // and each is destroyed after five seconds.
            GameObject clone1 = Instantiate(GamePlayManager.instance.miniexplosion[0], GamePlayManager.instance.machineGuns.transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
            GameObject clone2 = Instantiate(GamePlayManager.instance.miniexplosion[1], GamePlayManager.instance.rocket.transform.position, Quaternion.identity) as GameObject;
            GameObject clone3 = Instantiate(GamePlayManager.instance.miniexplosion[2], GamePlayManager.instance.missile.transform.position, Quaternion.identity) as GameObject;

            clone1.transform.SetParent(GamePlayManager.instance.playership.transform);
            clone2.transform.SetParent(GamePlayManager.instance.playership.transform);
            clone3.transform.SetParent(GamePlayManager.instance.playership.transform);

            Destroy(clone1,5f);
            Destroy(clone2,5f);
            Destroy(clone3,5f);

            StartCoroutine(bigBlast());
        }
    }

    IEnumerator bigBlast()
    {
        // The big explosion is not parented to the ship and lasts one second. The fail call waits
        // the full three seconds of scaled time.
        GameObject clone3 = Instantiate(GamePlayManager.instance.bigexplosion, GamePlayManager.instance.playership.transform.position, Quaternion.identity) as GameObject;
        Destroy(clone3, 1f);
        if (SoundManager.instance != null)
        {
            SoundManager.instance.blast.Play();
        }
        yield return new WaitForSeconds(3f);
          GamePlayManager.instance.levelFail();
    }
   
}
