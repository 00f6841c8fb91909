/*
 * Holds PlayerPrefs key names and shared selection state as statics, so scenes can read them
 * without a reference to an instance. The static ints and bools last only for the running session.
 * The string keys name the values that are saved through PlayerPrefs.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour {

	public static string currentLevelpref = "Selected Level";
	public static string unlockLevelsPref = "Levels Unlocked";

	public static string challenge_currentLevelPref = "Selected Challenge";
	public static string unlockLevel_challengPrefs = "Challenges Unlocked";

	public static string ModePref = "Mode";

	public static string challengeModePref = "show_challange_mode";

    /// <summary>
    /// Index of the active vehicle in FreeModeHandler's VehicleNo array: 0 for the red car, 1 for
    /// the grey car, 2 for the truck and 4 for the plane.
    /// </summary>
    public static int vehicleNo;

    public static string VehicleModePref = "VehicleMode";

    public static string Going_MainMenuPrefs = "Coming_From_GP";

    public static string removeAdsPrefs = "Ads Unlocked";

    public static int screenNo;

    public static bool isModeScreen;

    public static bool isHomeScreen;

    //Pref variables
    #region CarSelectionPrefs
    public static string hashCodeKey = "HashCodeKey";
    #endregion CarSelectionPrefs

    #region SelectedObjects
    public static int vehicle_no;
    public static int bike_no;
    public static int plane_no;
    public static int truck_no;
    #endregion SelecteObjects

    #region Textures
    public static int Red_carTexture_no;
    public static int Grey_carTexture_no;
    public static int Bike_Texture_no;
    public static int Plane_Texture_no;
    public static int Truck_Texture_no;
    #endregion Textures

    /// <summary>
    /// Like the other statics here, this flag is not saved and resets when the application
    /// restarts.
    /// </summary>
    public static bool isFreeMod;
}
