/*
 * Each frame, sets the growth rate of this object's legacy ParticleAnimator from the player
 * vehicle's speed, which it reads through GamePlayManager.instance.playership and its
 * EVP.VehicleController. The speed falls into a band, and each band maps to one growth value.
 */
using UnityEngine;

public class FlakeParticleEmitter : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // Within each band the speed is already above the clamp range, so the clamp returns the
        // range's upper limit. Speed 4 in (2,5] gives 0.75, and speed 12 in (10,20] gives 2.0.
        if (GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed <= 5 && GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed >2)
            this.GetComponent<ParticleAnimator>().sizeGrow = Mathf.Clamp(GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed, 0.2f, 0.75f);
        else if (GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed <= 10 && GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed >5)
            this.GetComponent<ParticleAnimator>().sizeGrow = Mathf.Clamp(GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed, 1.0f, 1.5f);
        else if (GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed <= 20 && GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed >10)
            this.GetComponent<ParticleAnimator>().sizeGrow = Mathf.Clamp(GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed, 1.5f, 2.0f);
        else if (GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed <= 30 && GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed > 20)
            this.GetComponent<ParticleAnimator>().sizeGrow = Mathf.Clamp(GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed, 2.0f, 2.5f);
        else if (GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed <= 40 && GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed > 30)
            this.GetComponent<ParticleAnimator>().sizeGrow = Mathf.Clamp(GamePlayManager.instance.playership.GetComponent<EVP.VehicleController>().speed, 2.5f, 3.0f);
        else
            this.GetComponent<ParticleAnimator>().sizeGrow = 0.2f;
    }
}
