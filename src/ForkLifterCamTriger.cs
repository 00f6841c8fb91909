/*
 * Shows miniCam while an object tagged Player is inside this trigger, and hides it when that
 * object leaves.
 */
using UnityEngine;

public class ForkLifterCamTriger : MonoBehaviour {

    

    public GameObject miniCam;

    private void OnTriggerEnter(Collider col)
    {
       if (col.CompareTag("Player"))
        {
            miniCam.SetActive(true);
        }
    }


    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            miniCam.SetActive(false);
        }
    }


}
