/*
 * Once the gameplay handler marks the box as picked, touching a parking-tagged collider completes
 * the level. Touching road or terrain plays a drop sound and fails the level two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

public class BoxPickUpTriger : MonoBehaviour {

	void OnTriggerEnter(Collider col) {

		// Before pickup, every trigger contact is ignored.
		if (Gameplay_Script_Handler.gsh.isBoxPicked) {

			if (col.tag == "parking") {

				Gameplay_Script_Handler.gsh.level_complete_dailoug ();

			} else if (col.tag == "Road" || col.tag == "Tarren")
				StartCoroutine (BoxDropEvent ());
		}
	}

	IEnumerator BoxDropEvent()
	{
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.DropBoxEffect();
        }
        yield return new WaitForSeconds(2f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug ();
	}
}
