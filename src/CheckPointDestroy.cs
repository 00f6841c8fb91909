/*
 * When the player enters this checkpoint, plays the ding sound and destroys the checkpoint object.
 */
using UnityEngine;

public class CheckPointDestroy : MonoBehaviour {

    public AudioSource ding;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            ding.Play();
            Destroy(gameObject);
        }
    }
}
