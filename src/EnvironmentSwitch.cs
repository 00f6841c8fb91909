/*
 * When the player enters this trigger, hides the city object and shows the airport object.
 */
using UnityEngine;

public class EnvironmentSwitch : MonoBehaviour {

	public GameObject city;
	public GameObject Airport;

	void OnTriggerEnter(Collider col){
	
		if (col.CompareTag("Player")) {
		
			city.SetActive (false);
			Airport.SetActive (true);
		}
	}
}
