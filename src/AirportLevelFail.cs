/*
 * Swaps the flying plane for a crash model and, when the propeller trigger fires, reports level
 * failure after a delay. Start publishes this instance in the static alf, which the collision
 * detector calls, so calls made before Start runs find it null. CrashPlaneActive places the dummy
 * plane 5 units above the real one with the same rotation, then shows the dummy and hides the real
 * plane.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Aeroplane;

public class AirportLevelFail : MonoBehaviour {

    public GameObject dummyPlane;
    public GameObject realPlane;

    public static AirportLevelFail alf;

	// Use this for initialization
	void Start () {
        alf = this;
	}

    void OnTriggerEnter(Collider col) {
       
        // Tests the name of the object carrying this script, not the entering collider, so only a
        // copy placed on an object named AircraftPropeller starts the failure.
        if (gameObject.name == "AircraftPropeller")
        {
            Debug.Log(gameObject.name);
            StartCoroutine(LevelFailEvent());
        }       
    }

    public IEnumerator LevelFailEvent() {

        CrashPlaneActive();
        // The crash model stays visible for five seconds before the fail dialog opens.
        yield return new WaitForSeconds(5f);
        Gameplay_Script_Handler.gsh.level_fail_dailoug();        
    } 

    public void CrashPlaneActive()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.BladtSoundEffect();
        }
        dummyPlane.transform.position = new Vector3(realPlane.transform.position.x,
                                                    realPlane.transform.position.y + 5f,
                                                    realPlane.transform.position.z);

        dummyPlane.transform.rotation = realPlane.transform.rotation;
        dummyPlane.SetActive(true);
        realPlane.SetActive(false);
    }

}
