/*
 * Plays a timed menu backdrop on every enable. The static plane shows alone, and the car joins
 * after one second. At 14 seconds both give way to the plane animation, and at 16 seconds the
 * flying plane appears, with its sound if a sound manager exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiveMainMenuScript : MonoBehaviour {

	public GameObject car, staticPlane,staticPlaneAnim,flyingPlane;
	void OnEnable(){
		StartCo ();
	}

	public void StartCo(){
		
		StartCoroutine (LiveMenu ());
	}


	public static int check = 0;

	public IEnumerator LiveMenu(){
		// each run starts from the opening scene: only the static plane shown ...
		car.SetActive (false);
		staticPlaneAnim.SetActive (false);
		flyingPlane.SetActive (false);
		staticPlane.SetActive (true);
		yield return new WaitForSeconds (1f);
		car.SetActive (true);
		yield return new WaitForSeconds (13f);
		staticPlaneAnim.SetActive (true);
		staticPlane.SetActive (false);
		car.SetActive (false);
		yield return new WaitForSeconds (2f);
		staticPlaneAnim.SetActive (false);
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.PlaneFlyingSound ();
		}
		flyingPlane.SetActive (true);
	}
}
