/*
 * Moves a fork slider up or down each frame while a held button's flag is set, stopping at limits
 * measured in the slider's local space. UI buttons set liftedUp and liftedDown on press and clear
 * them on release; LifterClicked only reveals those buttons. Pressing up also activates
 * PlayerTriger. While the slider rises with upperLimit above 2.2, it marks the shared handler's
 * box as picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForkLiftOperator : MonoBehaviour {

    public bool liftedUp;
    public bool liftedDown;
    public GameObject PlayerTriger;
    public float speed;
    public float upperLimit;
    public float lowerLimit;

    public AudioSource LifterUp;
    public AudioSource LifterDown;

    public GameObject UpDownButtons;

    public GameObject slider;

    // Update is called once per frame
    void Update () {

        // liftedUp is checked first, so if both flags are set the slider only rises.
        if (liftedUp) {

            if (slider.transform.localPosition.y < upperLimit) {
                // Translate is in the slider's local space, so each frame moves it by speed times
                // deltaTime.
                slider.transform.Translate(0, Time.deltaTime * speed, 0);
                // This tests the configured limit, not the slider's position, so with upperLimit
                // at 2.2 or below this method never flags the box as picked.
                if (upperLimit > 2.2f) {
                    Gameplay_Script_Handler.gsh.isBoxPicked = true;
                }
            }
        } else if (liftedDown) {

            // The limit is checked before the step, so the slider can pass a limit by up to one
            // frame's step before it stops.
            if (slider.transform.localPosition.y > lowerLimit) {
                slider.transform.Translate(0, -Time.deltaTime * speed, 0);
            }
        }
    }

    public void LifterClicked() {
        UpDownButtons.SetActive(true);
    }

    public void lifterUpPressed()
    {
        liftedUp = true;
        PlayerTriger.SetActive(true);
    }

    public void lifterUpReleased()
    {
        liftedUp = false;
    }

    public void lifterDownPressed()
    {
        liftedDown = true;
    }

    public void lifterDownReleased()
    {
        liftedDown = false;
    }
}
