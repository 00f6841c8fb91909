// Stand-in for the car controller package (RCC): the camera, the car, the settings and the mobile
// buttons, called members only. Each keeps the state the scripts set; no driving is simulated.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public float height = 3.5f;
    public float distance = 8f;
    public GameObject playerCar;

    public void SetPlayerCar(GameObject car) { playerCar = car; }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning = true;
    public string handling = "";

    public void Semi_ArcadeSettings() { handling = "SemiArcade"; }
    public void FunSettings() { handling = "Fun"; }
    public void KillOrStartEngine() { engineRunning = !engineRunning; Debug.Log("[car] " + name + " engine " + (engineRunning ? "on" : "off")); }

    /// <summary>Puts the car back on its wheels where it stands.</summary>
    public void ResetCar()
    {
        transform.rotation = Quaternion.identity;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Debug.Log("[car] " + name + " reset");
    }
}

public class RCC_Settings
{
    public enum BehaviorType { Simulator, SemiArcade, Fun }

    public static readonly RCC_Settings instance = new RCC_Settings();
    public BehaviorType behaviorType;
}

public class RCC_MobileButtons : MonoBehaviour
{
    /// <summary>0 arrows, 1 tilt, 2 steering wheel.</summary>
    public int controller;
    public int cameraMode;

    public void ChangeController(int index) { controller = index; }
    public void ChangeCamera() { cameraMode++; }
}
