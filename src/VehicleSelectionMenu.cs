/*
 * Steps a vehicle index between 0 and 4 with left and right, staying put at either end, and logs
 * each step. selectVehicle and back only log a message.
 */
using UnityEngine;

public class VehicleSelectionMenu : MonoBehaviour {

    private int vehicleCounter;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void left()
    {
        if(vehicleCounter > 0)
        {
            vehicleCounter -= 1;
        }
      
        Debug.Log("left vehicle" + vehicleCounter);
    }

    public void right()
    {
        if (vehicleCounter < 4)
        {
            vehicleCounter += 1;
        }
      
        Debug.Log("right vehicle" + vehicleCounter);
    }
    public void selectVehicle()
    {
        Debug.Log("vehicle selection");

    }
    public void back()
    {
        Debug.Log("going back from vehicle selection");

    }
}
