using UnityEngine;

/// <summary>
/// Counts the rings of a challenge level, one child each, and completes the level on the last one.
/// </summary>
public class Total_Rings_Count : MonoBehaviour {

	int collected;

	void Start () {
		Gameplay_Script_Handler.gsh.gotrings.text = collected.ToString ();
		Gameplay_Script_Handler.gsh.totalrings.text = transform.childCount.ToString ();
	}

	public void change_count () {
		collected++;
		Gameplay_Script_Handler.gsh.gotrings.text = collected.ToString ();
		if (collected >= transform.childCount) {
			Gameplay_Script_Handler.gsh.level_complete_dailoug ();
		}
	}
}
