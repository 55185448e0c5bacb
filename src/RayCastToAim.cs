/*
 * Aims the player's guns each frame. A 100-unit ray along this object's forward axis, filtered by
 * mask, decides the crosshair colour on the parent's material. On a hit it records the hit object
 * as the current enemy in GamePlayManager, and it damages that enemy while the gun is firing. On a
 * hit, the first child of each of the first four machine-gun mounts also turns to face the hit
 * point.
 */
using UnityEngine;

public class RayCastToAim : MonoBehaviour {

    public Texture redCH;
    public Texture whiteCH;
    public LayerMask mask;

    // Use this for initialization
    void Start () {
        // Replaces whiteCH with the parent's starting texture, so the colour shown on a miss is
        // whatever the crosshair began with.
        whiteCH = gameObject.transform.parent.GetComponent<MeshRenderer>().material.mainTexture;

    }
	
	// Update is called once per frame
	void Update () {
        raycastHitProcess();

    }

    public void raycastHitProcess()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, 100, mask.value))
        {

            gameObject.transform.parent.GetComponent<MeshRenderer>().material.mainTexture = redCH;
            Debug.DrawRay(transform.position, transform.forward *100, Color.blue);
            // Enemy info is stored before damage so that delayForDamage hits the enemy struck this
            // frame.
            getenemyInformation(hit);
            delayForDamage(hit);
            for (int i = 0; i <4; i++)
            {
                GamePlayManager.instance.machineGuns.transform.GetChild(i).gameObject.transform.GetChild(0).transform.LookAt(hit.point);
            }
          
        }
        else
        {
            gameObject.transform.parent.GetComponent<MeshRenderer>().material.mainTexture = whiteCH;
            setEnemyInformation(hit);
         
                for (int i = 0; i < 4; i++)
                {
                    GameObject gone = GamePlayManager.instance.machineGuns.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject;
                    gone = null;
                }
        }
    }

    
   
      
    

    public void delayForDamage(RaycastHit hit)
    {
        if (WeaponsController.instance.isgunFired)
        {
            // Damage is applied on every frame the target is held while firing. In level 8 it is
            // 0.005 per frame, otherwise 0.05, so a full bar of 1 lasts 200 or 20 frames.
            if (PlayerPrefs.GetInt("levelno") == 8)
            {
                GamePlayManager.instance.currentEnemyHealth.GetComponent<EnemyHealthUI>().applyDamage(0.005f);
                GameObject clone = Instantiate(GamePlayManager.instance.hitspark, hit.point, Quaternion.identity);
                Destroy(clone, 2f);
            }
            else
            {
                GamePlayManager.instance.currentEnemyHealth.GetComponent<EnemyHealthUI>().applyDamage(0.05f);
                GameObject clone = Instantiate(GamePlayManager.instance.hitspark, hit.point, Quaternion.identity);
                Destroy(clone, 2f);
            }
        }
    }
    public void getenemyInformation(RaycastHit hit){

        GamePlayManager.instance.currentEnemy = hit.collider.gameObject;
        // The hit object must have at least two children: its health UI sits under child 1 and its
        // weapons at child 0.
        GamePlayManager.instance.currentEnemyHealth = hit.collider.gameObject.transform.GetChild(1).transform.GetComponentInChildren<EnemyHealthUI>().gameObject;
        GamePlayManager.instance.currentEnemyWeapons = GamePlayManager.instance.currentEnemy.transform.GetChild(0).gameObject;
        
    }
    public void setEnemyInformation(RaycastHit hit)
    {
    }
}
