/*
 * When anything enters this trigger and the object carrying the script is tagged Passenger, plays
 * its death animation and sound, then fails the level 2.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CharacterAnimScript : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (gameObject.tag == "Passenger")
        {
            gameObject.GetComponent<Animation>().Play("death");

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.DeathSoundEffect();
            }

            // The coroutine is started by its name string, so renaming DestroyChar would stop it
            // from running.
            StartCoroutine("DestroyChar");
        }
    }

    IEnumerator DestroyChar()
    {
        yield return new WaitForSeconds(2.5f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug ();
    }
	
}
