// Stand-in for Unity's UI package and scene manager: the widgets' state that the scripts set and
// read, and LoadScene at the end of the frame.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Behaviour { public string text = ""; }

    public class Button : Behaviour { public bool interactable = true; }

    public class Toggle : Behaviour { public bool isOn; }

    public class Slider : Behaviour { public float value; }

    public class Scrollbar : Behaviour { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the registered scene at the end of the frame, keeping DontDestroyOnLoad objects.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}

namespace UnityEngine.Purchasing { }
namespace UnityEngine.Purchasing.Security { }
namespace UnityEngine.Networking { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.EventSystems { }
