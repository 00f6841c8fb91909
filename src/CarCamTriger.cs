/*
 * Pulls the car camera closer, to height 2.7 and distance 6, while the player stays inside this
 * trigger, and restores height 3.5 and distance 8 on exit.
 */
using UnityEngine;

public class CarCamTriger : MonoBehaviour {

    public RCC_Camera rcccam;

    void OnTriggerStay(Collider col)
    {
        if(col.CompareTag ("Player"))
        {

            // Reassigned on every physics step while the player remains inside.
            rcccam.height = 2.7f;
            rcccam.distance = 6f;

        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.CompareTag ("Player"))
        {

            rcccam.height = 3.5f;
            rcccam.distance = 8f;
        }
    }
}
