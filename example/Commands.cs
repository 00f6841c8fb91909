// The start's commands: buttons, time, keys, triggers, crashes and what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Aeroplane;

/// <summary>
/// Commands.cs
/// </summary>
public static class Commands
{
    /// <summary>Registers the scenes, keeps the prefs in the file (none: in memory) and opens the menu.</summary>
    public static void Launch(string prefsFile)
    {
        Engine.Reset();
        if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
        Open();
    }

    /// <summary>Opens the menu as a launch does, on the prefs as they stand.</summary>
    public static void Open()
    {
        Scenes.Register();
        SceneManager.LoadScene("Main_Menu");
        Engine.Frame();
    }

    /// <summary>
    /// Splits the line into the command, its target and everything after that as one argument, then
    /// dispatches; "click RCC_MobileButtons.ChangeController 2" gives click,
    /// RCC_MobileButtons.ChangeController and 2. A missing word throws IndexOutOfRangeException and
    /// a bad number FormatException; these are printed as a "cannot" line, as are ArgumentException
    /// and InvalidOperationException, and the run goes on. Exceptions thrown by game methods that
    /// Click invokes arrive wrapped in TargetInvocationException and go to Engine.Report as their
    /// inner exception.
    /// </summary>
    public static void Run(string line)
    {
        // The count of 3 keeps spaces inside the third word, so an argument containing spaces
        // reaches Click whole.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); Engine.Frame(); break;
                // Invariant culture makes "0.5" parse the same under any system locale.
                case "wait": Engine.Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                // Enum.Parse takes a KeyCode name such as Escape; an unknown name throws
                // ArgumentException, which is reported below.
                case "key": Input.Press(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
                case "enter": Touch(words[1], words[2], "OnTriggerEnter"); break;
                case "stay": Touch(words[1], words[2], "OnTriggerStay"); break;
                case "exit": Touch(words[1], words[2], "OnTriggerExit"); break;
                case "crash": Crash(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "show": Console.WriteLine(Show(Find(words[1]))); break;
                case "toggle": Toggle toggle = Find(words[1]).GetComponent<Toggle>() ?? throw new ArgumentException(words[1] + " has no Toggle"); toggle.isOn = !toggle.isOn; Console.WriteLine(Show(toggle.gameObject)); break;
                case "settings": Console.WriteLine(Settings()); break;
                // Sorted by key, so the listing does not depend on the order in which the prefs
                // were written.
                case "prefs": foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key)) Console.WriteLine(kv.Key + " = " + kv.Value); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException)
        {
            Console.WriteLine("cannot " + line.Trim() + ": " + e.Message);
        }
    }

    /// <summary>Calls a public method of the live script of that type, as a Unity button does.</summary>
    static void Click(string target, string argument)
    {
        // The target has the form Type.Method; without a dot, parts[1] throws
        // IndexOutOfRangeException, which Run reports.
        string[] parts = target.Split('.');
        // Matches the runtime type's short name on active objects only, and takes the first script
        // found.
        MonoBehaviour script = Engine.Objects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == parts[0]);
        if (script == null) { Console.WriteLine("no live " + parts[0]); return; }
        // The argument count picks the overload: no parameters without an argument, one parameter
        // with it. If no public method fits, First throws InvalidOperationException.
        MethodInfo method = script.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        // The text is converted to the parameter's type, so "2" becomes an int for a method that
        // takes an int.
        object[] args = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        object result = method.Invoke(script, args);
        if (method.ReturnType != typeof(void)) Console.WriteLine("= " + result);
    }

    /// <summary>The first object of that name, preferring one that is active; "Parent/Child" names a child.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        var named = Engine.Objects().Where(g => g.name == names[0]).ToList();
        GameObject found = named.FirstOrDefault(g => g.activeInHierarchy) ?? named.FirstOrDefault();
        foreach (string name in names.Skip(1))
            found = found?.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        if (found == null) throw new ArgumentException("no object " + path);
        return found;
    }

    /// <summary>
    /// Builds a throw-away body carrying the given tag, to stand as the other collider in trigger
    /// and collision messages. Destroy is requested at once; Unity defers the removal until after
    /// the current update, so the collider is still readable when it is delivered.
    /// </summary>
    static Collider Other(string tag)
    {
        var other = new GameObject("Other", typeof(BoxCollider)) { tag = tag };
        UnityEngine.Object.Destroy(other);
        return other.GetComponent<Collider>();
    }

    static void Touch(string name, string tag, string message)
    {
        // For example, "enter Plane Fuel" sends OnTriggerEnter to the object found as Plane, with
        // a collider tagged Fuel, and then runs one frame.
        Engine.Deliver(Find(name), message, Other(tag));
        Engine.Frame();
    }

    static void Crash(string name, float speed)
    {
        // The body is set moving along z and a frame runs before OnCollisionEnter is delivered
        // with an untagged collider, so that frame runs with the body at the given speed.
        GameObject target = Find(name);
        (target.GetComponent<Rigidbody>() ?? throw new ArgumentException(name + " has no Rigidbody")).velocity = new Vector3(0, 0, speed);
        Engine.Frame();
        Engine.Deliver(target, "OnCollisionEnter", new Collision { collider = Other("Untagged") });
        Engine.Frame();
    }

    /// <summary>
    /// Describes an object as one comma-separated line: its active state, a non-zero local
    /// position, one fragment per recognised component, and its children. A component can add
    /// several fragments; a disabled Toggle, for instance, also matches Behaviour and adds "Toggle
    /// disabled" after "on".
    /// </summary>
    public static string Show(GameObject go)
    {
        var state = new List<string> { go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "inactive parent" : "inactive") };
        if (go.transform.localPosition.sqrMagnitude > 0) state.Add("position " + go.transform.localPosition);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text text) state.Add("text \"" + text.text + "\"");
            // Up to three decimals: a fill of 1/3 prints as 0.333, and 0.5 as 0.5.
            if (c is Image image) state.Add("fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + (image.sprite != null ? " sprite " + image.sprite.name : ""));
            if (c is Button button) state.Add("interactable " + button.interactable);
            if (c is Toggle toggle) state.Add("on " + toggle.isOn);
            if (c is Slider slider) state.Add("value " + slider.value.ToString(CultureInfo.InvariantCulture));
            if (c is Rigidbody body) state.Add("kinematic " + body.isKinematic);
            if (c is Collider collider && !collider.enabled) state.Add("collider disabled");
            if (c is Behaviour b && !b.enabled) state.Add(c.GetType().Name + " disabled");
            if (c is TimeScript timer) state.Add("time " + timer.TimerVal.ToString("0.0", CultureInfo.InvariantCulture));
            if (c is Animation animation && animation.playing != null) state.Add("playing " + animation.playing);
            if (c is AudioSource audio) state.Add("clip " + Value(audio.clip) + " volume " + Value(audio.volume));
            // For these package components, every public instance field declared on the class
            // itself is listed; with its field defaults, RCC_Camera shows "height 3.5, distance 8,
            // playerCar none".
            if (c is RCC_Camera || c is RCC_CarControllerV3 || c is RCC_MobileButtons || c is AeroplaneController || c is AutoCam)
                state.AddRange(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.Name + " " + Value(f.GetValue(c))));
        }
        // The + or - marks each direct child's own active flag, not its state in the hierarchy.
        if (go.transform.childCount > 0)
            state.Add("children " + string.Join(" ", Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)
                .Select(c => c.name + (c.activeSelf ? "+" : "-"))));
        return string.Join(", ", state);
    }

    /// <summary>The engine-wide values the jobs set.</summary>
    static string Settings()
    {
        return "quality " + QualitySettings.GetQualityLevel() + ", listener volume " + Value(AudioListener.volume) + ", time scale " + Value(Time.timeScale)
            + ", behaviour " + RCC_Settings.instance.behaviorType + ", axes " + string.Join(" ", CrossPlatformInputManager.registeredAxes);
    }

    static string Value(object value)
    {
        // A Unity object shows its name, or none when Unity's overloaded == counts it as null, as
        // after destruction. Anything else prints in invariant culture, with null as none.
        return value is UnityEngine.Object named ? (named == null ? "none" : named.name) : Convert.ToString(value ?? "none", CultureInfo.InvariantCulture);
    }
}
