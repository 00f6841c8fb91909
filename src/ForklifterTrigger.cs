/*
 * When a Player-tagged object enters, makes the forklift's Rigidbody kinematic so physics stops
 * moving it, and swaps the dummy box for the real box.
 */
using UnityEngine;

public class ForklifterTrigger : MonoBehaviour {

    public GameObject ForkLifter;
    public GameObject Box;
    public GameObject DummyBox;
    

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {
            
            ForkLifter.GetComponent<Rigidbody>().isKinematic = true;
            Box.SetActive(true);
            DummyBox.SetActive(false);
        }
    }

}
