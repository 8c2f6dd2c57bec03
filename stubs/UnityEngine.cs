// Stand-in for the Unity engine: only the UnityEngine members that the SDK and the demo call.
// The player in stubs/Player drives it: GUILayout records one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class MonoBehaviour
  {
    static readonly List<IEnumerator> routines = new List<IEnumerator> ();
    internal static Action endOfFrame;

    /// <summary>
    /// Runs the routine to its first yield; each EndFrame runs it on to the next.
    /// </summary>
    public void StartCoroutine (IEnumerator routine)
    {
      if (routine.MoveNext ()) {
        routines.Add (routine);
      }
    }

    /// <summary>
    /// Ends the frame after OnGUI: runs what waits for the end of the frame, then steps each routine.
    /// </summary>
    public static void EndFrame ()
    {
      Action actions = endOfFrame;
      endOfFrame = null;
      actions?.Invoke ();
      foreach (IEnumerator routine in routines.ToArray ()) {
        if (!routine.MoveNext ()) {
          routines.Remove (routine);
        }
      }
    }
  }

  public class GameObject
  {
    static readonly List<GameObject> all = new List<GameObject> ();
    readonly List<MonoBehaviour> components = new List<MonoBehaviour> ();
    readonly string name;

    public GameObject (string name)
    {
      this.name = name;
      all.Add (this);
    }

    public static GameObject Find (string name)
    {
      return all.Find (o => o.name == name);
    }

    public T AddComponent<T> () where T : MonoBehaviour, new()
    {
      T component = new T ();
      components.Add (component);
      return component;
    }

    /// <summary>
    /// Calls the method on each component that has it, private ones too; an exception that it
    /// throws is logged and goes no further.
    /// </summary>
    public void SendMessage (string methodName, object value = null)
    {
      foreach (MonoBehaviour component in components) {
        MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try {
          method?.Invoke (component, method.GetParameters ().Length == 0 ? null : new[] { value });
        } catch (TargetInvocationException e) {
          Debug.LogError (e.InnerException);
        }
      }
    }
  }

  public class AndroidJavaException : Exception
  {
    public AndroidJavaException (string message) : base (message)
    {
    }
  }

  public class AndroidJavaObject
  {
    protected Type type;

    public void CallStatic (string methodName, params object[] args)
    {
      Call (methodName, args);
    }

    public T CallStatic<T> (string methodName, params object[] args)
    {
      return (T)Call (methodName, args);
    }

    object Call (string methodName, object[] args)
    {
      MethodInfo method = type.GetMethods ().FirstOrDefault (m => m.IsStatic && m.Name == methodName && m.GetParameters ().Length == args.Length);
      if (method == null) {
        throw new AndroidJavaException ("java.lang.NoSuchMethodError: no static method with name='" + methodName + "' in class " + type.FullName);
      }
      try {
        return method.Invoke (null, args);
      } catch (TargetInvocationException e) {
        throw new AndroidJavaException ("java.lang.RuntimeException: " + e.InnerException.Message);
      }
    }
  }

  public class AndroidJavaClass : AndroidJavaObject
  {
    /// <summary>
    /// Finds the loaded type whose full name is the Java class name.
    /// </summary>
    public AndroidJavaClass (string className)
    {
      type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className)).FirstOrDefault (t => t != null);
      if (type == null) {
        throw new AndroidJavaException ("java.lang.ClassNotFoundException: " + className);
      }
    }
  }

  public static class Debug
  {
    public static void Log (object message)
    {
      Console.WriteLine (message);
    }

    public static void LogError (object message)
    {
      Console.Error.WriteLine ("Error: " + message);
    }
  }

  public static class Application
  {
    public static string persistentDataPath {
      get { return Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "EvsarixPlayer")).FullName; }
    }

    /// <summary>
    /// Writes a blank 1x1 PNG at the end of the frame, as Unity does: there is no renderer here.
    /// </summary>
    public static void CaptureScreenshot (string fileName)
    {
      MonoBehaviour.endOfFrame += () => File.WriteAllBytes (Path.Combine (persistentDataPath, fileName), Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mP4DwABAQEAHLCMmQAAAABJRU5ErkJggg=="));
    }
  }

  /// <summary>
  /// Records one frame. Line is what the player typed: a button caption, with its line breaks read
  /// as spaces and optionally behind its row's heading ("AppState/Restore"), or "label=text".
  /// </summary>
  public static class GUILayout
  {
    public static string Line;
    public static string BoxText;
    static string row, label;

    static string Words (string text)
    {
      return string.Join (" ", text.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries));
    }

    public static bool Button (string text, params GUILayoutOption[] options)
    {
      bool pressed = Line != null && (Words (Line) == Words (text) || Words (Line) == row + "/" + Words (text));
      if (pressed) {
        Line = null;
      }
      return pressed;
    }

    public static string TextField (string text)
    {
      return Line != null && Line.StartsWith (label + "=") ? Line.Substring (label.Length + 1) : text;
    }

    public static void Label (string text, params GUILayoutOption[] options)
    {
      if (options.Length == 0) {
        row = text;
      }
      label = text;
    }

    public static void Box (string text, GUIStyle style)
    {
      BoxText = text;
    }

    public static Vector2 BeginScrollView (Vector2 position, GUIStyle horizontal, GUIStyle vertical, params GUILayoutOption[] options)
    {
      return position;
    }

    public static void EndScrollView () { }
    public static void BeginHorizontal () { }
    public static void EndHorizontal () { }
    public static void BeginVertical () { }
    public static void EndVertical () { }
    public static void Space (float pixels) { }
    public static GUILayoutOption Width (float width) { return null; }
    public static GUILayoutOption Height (float height) { return null; }
    public static GUILayoutOption MinHeight (float height) { return null; }
    public static GUILayoutOption MaxWidth (float width) { return null; }
  }

  public class GUILayoutOption
  {
  }

  public static class GUI
  {
    public static readonly GUISkin skin = new GUISkin ();
  }

  public class GUISkin
  {
    public GUIStyle box = new GUIStyle (), horizontalScrollbar = new GUIStyle (), verticalScrollbar = new GUIStyle ();
  }

  public class GUIStyle
  {
    public int fontSize;
    public bool wordWrap;
    public TextAnchor alignment;
    public float fixedHeight, fixedWidth;

    public GUIStyle ()
    {
    }

    public GUIStyle (GUIStyle other)
    {
    }
  }

  public enum TextAnchor
  {
    UpperLeft
  }

  public struct Vector2
  {
    public static readonly Vector2 zero;
    public float x, y;
  }

  public static class Mathf
  {
    public const float Infinity = float.PositiveInfinity;
  }

  public static class Screen
  {
    public static int width = 1280, height = 720;
  }
}
