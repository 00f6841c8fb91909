/*
 * Tracks the plane's squared speed every physics step to turn a speed-particle object on or off.
 * On a collision above the configured limit it calls the shared AirportLevelFail instance to swap
 * in the crash model. It then removes the flight input axes, immobilizes the plane and hides it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class AirplaneCollisionForce_Detector : MonoBehaviour
{
	public float collisionForceLimit;
	public float currentForceLimit;
	public bool  isParticleActive;
	public GameObject speedparticles;
	
	void FixedUpdate()
	{
		// Squared speed avoids a square root, so 1800 corresponds to a speed of about 42.4 units
		// per second.
		currentForceLimit = GetComponent<Rigidbody>().velocity.sqrMagnitude;
		if (currentForceLimit > 1800)
		{
			speedparticles.SetActive(true);
		}
		else
		{
			speedparticles.SetActive(false);
		}
		
	}
	
	private void OnCollisionEnter(Collision col)
	{
		// Uses the value stored by the last FixedUpdate, so collisionForceLimit must also be given
		// as a squared speed, for example 900 for a speed of 30.
		if (currentForceLimit > collisionForceLimit) {
			planeCollided ();
		}
	}

	private void planeCollided()
	{
		AirportLevelFail.alf.CrashPlaneActive();
		CrossPlatformInputManager.UnRegisterVirtualAxis("Vertical");
		CrossPlatformInputManager.UnRegisterVirtualAxis("Horizontal");
		CrossPlatformInputManager.UnRegisterVirtualAxis("Mouse Y");
		CrossPlatformInputManager.UnRegisterVirtualAxis("Mouse X");
		GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController> ().Immobilize();
        gameObject.SetActive(false);

    }	
}
