/*
 * Lowers the shared health bar by 0.05 on qualifying hits, but only in mode 0 and while damage
 * removal is off. When the bar empties, the current vehicle is paused and a dialogue opens. If
 * gsh.once_car is already set, the in-app fail dialogue appears after 1.5 seconds instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HitCountTriger : MonoBehaviour {
	public GameObject Dialogue;
	void OnTriggerEnter(Collider col){
		if (Gameplay_Script_Handler.gsh.isRemoveDamage == false) {
			if (PlayerPrefs.GetInt (GameConstant.ModePref, 0) == 0) {
				// Vehicles 0 and 1 take damage from any collider, vehicles 2 and 3 only from one
				// tagged Player, and other indices take none.
				if (GameConstant.vehicleNo == 0 || GameConstant.vehicleNo == 1 || ((GameConstant.vehicleNo == 2 || GameConstant.vehicleNo == 3) && col.CompareTag ("Player"))) {
					// From a full bar, 12 hits bring it to about 0.4, where its animation is
					// switched on, and 20 hits empty it.
					Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image>().fillAmount -= 0.05f;
					if (Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image> ().fillAmount <= 0.4f) {
						Gameplay_Script_Handler.gsh.healthBar.GetComponent<Animation> ().enabled = true;
					}
					if (Gameplay_Script_Handler.gsh.healthBar.transform.GetChild (0).GetComponent<Image>().fillAmount <= 0f) {
						if (!Gameplay_Script_Handler.gsh.once_car) {
								StartCoroutine (ResumeCounter ());
						} else {
							StartCoroutine (InappFailed_DialogueActive ());
						}
					}
				}
			}
		}
	}

	IEnumerator ResumeCounter(){
		
		GameObject currentVehicle =
			Gameplay_Script_Handler.gsh.totalLevels [Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().VehicleNo [GameConstant.vehicleNo].gameObject;

		currentVehicle.transform.GetChild (8).gameObject.SetActive (true);
		currentVehicle.GetComponent<Rigidbody> ().isKinematic = true;
		Gameplay_Script_Handler.gsh.timeBar.SetActive (false);
		// WaitForSeconds counts scaled time, so at 0.4 this 0.5 second wait lasts about 1.25 real
		// seconds.
		Time.timeScale = 0.4f;
		Gameplay_Script_Handler.gsh.RccControlsDeActive ();
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1;
		yield return new WaitForSeconds (0.5f);
		Dialogue.SetActive (true);
		currentVehicle.transform.GetChild (8).gameObject.SetActive (false);
		Gameplay_Script_Handler.gsh.istimeFiller = true;
		currentVehicle.GetComponent<Rigidbody> ().isKinematic = false;
	}

	IEnumerator InappFailed_DialogueActive(){
		yield return new WaitForSeconds (1.5f);
		Gameplay_Script_Handler.gsh.inappDialogue_fail.SetActive (true);
	}

	IEnumerator LevelfailHandler(){
		yield return new WaitForSeconds (1.5f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug ();

	}
}
