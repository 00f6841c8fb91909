/*
 * Enables the parking object's BoxCollider when any collider enters, but only once the shared
 * handler has flagged a picked box.
 */
using UnityEngine;

public class ForkLifterParkingTriger : MonoBehaviour {

    
    public GameObject parking;

  
    void OnTriggerEnter(Collider col)
    {
        if (Gameplay_Script_Handler.gsh.isBoxPicked == true) {
            parking.GetComponent<BoxCollider>().enabled = true;
        }
    }

}
