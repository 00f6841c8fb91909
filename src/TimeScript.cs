using UnityEngine;

/// <summary>
/// Sits on the time bar's first child. While the bar is shown, TimerVal counts down in game time,
/// and the level fails when it reaches zero.
/// </summary>
public class TimeScript : MonoBehaviour {

	public float TimerVal;

	void Update () {
		if (TimerVal > 0) {
			TimerVal -= Time.deltaTime;
			if (TimerVal <= 0) {
				TimerVal = 0;
				Gameplay_Script_Handler.gsh.level_fail_dailoug ();
			}
		}
	}
}
