using UnityEngine;

/// <summary>
/// Garage ownership. Unlocking everything saves every truck, plane, bike and car as owned.
/// </summary>
public class VehicleSelection : MonoBehaviour {

	public void UnlockAllTruckMech () {
		for (int i = 1; i <= 3; i++) {
			PlayerPrefs.SetInt ("unLockTruck" + i, 1);
			PlayerPrefs.SetInt ("unLockPlane" + i, 1);
		}
		for (int i = 1; i <= 4; i++) {
			PlayerPrefs.SetInt ("unLockBike" + i, 1);
			PlayerPrefs.SetInt ("unLockCar" + i, 1);
		}
	}
}
