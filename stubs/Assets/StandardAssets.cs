// Stand-in for the standard assets package: the virtual input axes, the aeroplane controller and
// its camera, called members only; namespaces the scripts only import are declared empty.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        /// <summary>The axes the on-screen stick and touch pad drive.</summary>
        public static readonly HashSet<string> registeredAxes = new HashSet<string> { "Vertical", "Horizontal", "Mouse Y", "Mouse X" };

        public static void UnRegisterVirtualAxis(string name) { registeredAxes.Remove(name); }
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
        public bool isBoost;
        public bool isPlaneBrake;
        public bool immobilized;

        public void Immobilize() { immobilized = true; }
    }
}

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public bool onSecondTarget;

        public void SecondTarget() { onSecondTarget = true; }
        public void RobortSet() { onSecondTarget = false; }
    }
}

namespace UnityStandardAssets.Utility { }
namespace UnityStandardAssets.ImageEffects { }
namespace UnityStandardAssets.Characters.FirstPerson { }
namespace UnityStandardAssets.Vehicles.Car { }
