/*
 * Fails the level two seconds after a collider tagged Driver enters this trigger, using the
 * gameplay handler's fail dialog.
 */
using UnityEngine;
using System.Collections;

public class DriverFallLevelFail : MonoBehaviour
{  
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Driver"))
        {
            StartCoroutine(LevelFailEvent());
        }
    }

    public IEnumerator LevelFailEvent()
    {
        yield return new WaitForSeconds(2f);

        Gameplay_Script_Handler.gsh.level_fail_dailoug();
    }
}
