/*
 * Two seconds after this object starts, asks the shared gameplay handler to show the level-fail
 * dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelFailCrash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine (LevelFailEvent ());
	}
	
	public IEnumerator LevelFailEvent(){
		yield return new WaitForSeconds (2f);
		Gameplay_Script_Handler.gsh.level_fail_dailoug();
	}
}
