/*
 * Reads and writes named string values per owner by calling static methods of the Android class
 * AppStateBridgeClass, with one bridge call per operation. Every public method goes through one of
 * the two Call helpers. Each helper makes a new AndroidJavaClass and turns an AndroidJavaException
 * into an AppStateException with the same message. Save, Backup and Restore act on an owner's
 * whole set of values rather than on one name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Evsarix.AppState
{
  /// <summary>
  /// Named string values kept per owner by the native side, with save, backup and restore. A call
  /// that the native side refuses throws AppStateException.
  /// </summary>
  public class AppState
  {
    #region Constants

    public const string AppStateBridgeClass = "evsarix.unity.androidbridge.appstate.AppStateBridge";

    #endregion

    #region Public Methods

    public static string Get (string owner, string name)
    {
      return Call<string> ("get", owner, name);
    }

    public static void Set (string owner, string name, string value)
    {
      Call ("set", owner, name, value);
    }

    public static bool ContainsName (string owner, string name)
    {
      return Call<bool> ("containsName", owner, name);
    }

    public static List<string> GetNames (string owner)
    {
      // Expects the bridge to answer with a JSON array of strings. Any other decoded value throws
      // here, either at the ArrayList cast or in Cast/ToList, and that exception is not an
      // AppStateException because only the bridge call is wrapped.
      return ((ArrayList)MiniJSON.jsonDecode (Call<string> ("getNames", owner))).Cast<string> ().ToList ();
    }

    public static void Unset (string owner, string name)
    {
      Call ("unset", owner, name);
    }

    public static void Save (string owner)
    {
      Call ("save", owner);
    }

    public static void Backup (string owner)
    {
      Call ("backup", owner);
    }

    public static void Restore (string owner)
    {
      Call ("restore", owner);
    }

    #endregion

    #region Private Methods

    private static void Call (string method, params object[] args)
    {
      try {
        // Only AndroidJavaException is translated, so any other exception passes through
        // unchanged. The class object is made anew on each call and is not taken from
        // ReferenceManager.
        new AndroidJavaClass (AppStateBridgeClass).CallStatic (method, args);
      } catch (AndroidJavaException e) {
        throw new AppStateException (e.Message);
      }
    }

    private static T Call<T> (string method, params object[] args)
    {
      try {
        // Works like Call, but returns the static method's result, converted to T by
        // CallStatic<T>.
        return new AndroidJavaClass (AppStateBridgeClass).CallStatic<T> (method, args);
      } catch (AndroidJavaException e) {
        throw new AppStateException (e.Message);
      }
    }

    #endregion
  }
}
