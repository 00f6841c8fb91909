/*
 * When this box touches a collider tagged Tarren or Road, waits three seconds and then opens the
 * level-fail dialog.
 */
using UnityEngine;
using System.Collections;

public class BoxFallTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider col) {

		if (col.tag == "Tarren" || col.tag == "Road")

			StartCoroutine (LevelFailWater ());
	}

	IEnumerator LevelFailWater()
	{
		yield return new WaitForSeconds(3f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug ();
	}
}
