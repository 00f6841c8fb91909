// Stand-ins for the smaller asset packages: camera filters, the waypoint mover, the minimap and
// the tweening library (imported only). Called members only; nothing is drawn.
using UnityEngine;

public class CameraFilterPack_Atmosphere_Rain_Pro_3D : MonoBehaviour { }

public class CameraFilterPack_Blur_Radial : MonoBehaviour { public float Intensity; }

public class bl_MiniMap : MonoBehaviour { public GameObject m_Target; }

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool paused;

        public void Pause(float seconds) { paused = true; }
        public void Resume() { paused = false; }
    }
}

namespace DG.Tweening { }
