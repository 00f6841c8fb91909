/*
 * Runs a paid refuelling stop for the plane. A collider tagged Player entering this trigger starts
 * one coroutine, which reads XP from PlayerPrefs. With at least 100 XP it freezes the plane, plays
 * a pipe cutscene, fills the shared fuel gauge, counts down, hands control back and then deducts
 * 100 XP. With less it shows a notice for four seconds. The coroutine and OnTriggerStay share the
 * once flag and the cached xp, so the dummy gauge only grows while a paid refuel is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GasFillingHandler : MonoBehaviour {
	public GameObject gasfilling_Dummy;
	public GameObject animCamera;
	public GameObject PlaneCamera;
	public GameObject plane;
	public GameObject Fuelplane;
	public GameObject cutScene;

	public int xp;
	public GameObject NotEnoughCash;
	// Use this for initialization
	void Start () {

		// Cached here and re-read from PlayerPrefs on entry and just before the charge, so the
		// check and the 100 XP deduction use the stored value, not this copy.
		xp = PlayerPrefs.GetInt ("XP", 0);
		
	}
	
	void OnTriggerEnter(Collider col){
		if (col.CompareTag("Player")) {
			
			StartCoroutine (GasFillingStart ());
		}
	}

	/// <summary>
	/// True from the start of a paid refuel until one second after control returns; OnTriggerStay
	/// reads it to decide whether the dummy gauge may grow.
	/// </summary>
	bool once;
	void OnTriggerStay (Collider col)
	{
		if (col.CompareTag("Player")) {
			// Adds 0.2 per second of contact, so an empty gauge fills in about 5 seconds, inside
			// the 6 seconds before the coroutine hides it. It stops growing at 1 and is not reset
			// here.
			if (gasfilling_Dummy.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount < 1) {
				if (once && xp >= 100) {
						gasfilling_Dummy.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount += 0.2f * Time.deltaTime;
				}
			}
			
		}
	}

	IEnumerator GasFillingStart(){
		xp = PlayerPrefs.GetInt ("XP", 0);
		if (xp >= 100) {
			Gameplay_Script_Handler.gsh.isPlaneCrashed = false;
			once = true;
			Gameplay_Script_Handler.gsh.PlaneControlsDeActive ();
			Gameplay_Script_Handler.gsh.fuelWarning.SetActive (false);
			gasfilling_Dummy.SetActive (true);
			// A kinematic body holds the plane still through the cutscene; it is released only
			// after the countdown.
			plane.GetComponent<Rigidbody> ().isKinematic = true;
			plane.transform.GetChild (3).gameObject.SetActive (false);
			plane.transform.GetChild (2).gameObject.SetActive (false);
			Fuelplane.GetComponent<SWS.splineMove> ().Pause (0);
			Fuelplane.transform.GetChild (0).gameObject.SetActive (false);

			cutScene.SetActive (true);
			if (Gameplay_Script_Handler.gsh.isRain) {
				cutScene.transform.GetChild (2).gameObject.GetComponent<CameraFilterPack_Atmosphere_Rain_Pro_3D> ().enabled = true;
			}

			cutScene.transform.GetChild (0).gameObject.GetComponent<Animation> ().Play ("PipeAnimOpen");

			PlaneCamera.SetActive (false);
		
			yield return new WaitForSeconds (4f);
			cutScene.transform.GetChild (0).gameObject.GetComponent<Animation> ().Play ("PipeAnimClose");
			yield return new WaitForSeconds (2f);
			gasfilling_Dummy.SetActive (false);
			Gameplay_Script_Handler.gsh.GasFiller.fillAmount = 1;
			// Turning off this box collider blocks a second refuel at this stop and also ends the
			// OnTriggerStay calls.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			Fuelplane.GetComponent<SWS.splineMove> ().Resume ();
			// Shows the three countdown children one after another for 0.7 seconds each, then
			// hides the whole group.
			Gameplay_Script_Handler.gsh.countDown_car.SetActive (true);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (0).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (0).gameObject.SetActive (false);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (1).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (1).gameObject.SetActive (false);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (2).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			Gameplay_Script_Handler.gsh.countDown_car.transform.GetChild (2).gameObject.SetActive (false);
			Gameplay_Script_Handler.gsh.countDown_car.SetActive (false);
			yield return new WaitForSeconds (1f);
			plane.GetComponent<Rigidbody> ().isKinematic = false;
			plane.transform.GetChild (3).gameObject.SetActive (true);
			plane.transform.GetChild (2).gameObject.SetActive (true);
			Fuelplane.transform.GetChild (0).gameObject.SetActive (true);
			PlaneCamera.SetActive (true);
			cutScene.SetActive (false);
			Gameplay_Script_Handler.gsh.PlaneControlsActive ();
			yield return new WaitForSeconds (1f);
			once = false;
			xp = PlayerPrefs.GetInt ("XP", 0);
			// Nothing stops XP going below zero if PlayerPrefs changed during the coroutine; the
			// check at the start used the value stored on entry.
			xp = xp - 100;
			// Storing the reduced value means the next check that reads XP from PlayerPrefs sees
			// the new balance.
			PlayerPrefs.SetInt ("XP", xp);
			Gameplay_Script_Handler.gsh.isFuelFiller = false;
		} else {
			// With fewer than 100 XP nothing else changes: the plane keeps flying, and the
			// collider stays enabled, so re-entering shows the notice again.
			StartCoroutine (NotEnoughCashDialgue ());
		}
	}

	IEnumerator NotEnoughCashDialgue()
	{
		NotEnoughCash.SetActive (true);
		yield return new WaitForSeconds(4f);
		NotEnoughCash.SetActive (false);
	}
}
