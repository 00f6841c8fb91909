/*
 * Holds inspector references for a parking level: the completion dialog and animation, the
 * controls and a fill image. Its trigger callbacks and turn_parking_filler have empty bodies, and
 * both coroutines only wait the given delay and end. As a result, nothing in this class changes
 * game state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarColliderScript : MonoBehaviour {

	public int totalCars = 1;

	public GameObject levelCompleteDialog;
	public GameObject levelCompleteAnimation;
	public GameObject controls;
	public Image parkingFiller;

	private int colliderCount = 1;
	public  GameObject carsDrop;
	private Transform trailerColliders;

	private GameObject carsPaicker;

	// Initialization
	void Start () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
		
	}

	void OnTriggerStay(Collider other)
	{
	}

	void OnTriggerExit(Collider other)
	{
		
	}

	IEnumerator ShowLevelCompleteAnimation(float delay)
	{
		yield return new WaitForSeconds (delay);
	}

	IEnumerator ShowLevelCompleteDialog(float delay)
	{
		yield return new WaitForSeconds (delay);
	}

	public void turn_parking_filler()
	{	
			
	}
}
