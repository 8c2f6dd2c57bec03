/*
 * Both overloads call the static Java method "report" on the Android bridge class through Unity's
 * AndroidJavaClass, passing the event name and optionally JSON-encoded parameters.
 */
using UnityEngine;
using System.Collections;

namespace Evsarix.AppEvent {
public class AppEvents {
  /// <summary>
  /// Fully qualified Java class name looked up at each call; it must match the Android bridge
  /// class.
  /// </summary>
  public const string AppEventBridgeClass = "evsarix.unity.androidbridge.appevent.AppEventsBridge";

  public static void report(string eventName) {
	  new AndroidJavaClass(AppEventBridgeClass).CallStatic("report", eventName);
  }

  public static void report(string eventName, Hashtable @params) {
	  // Null parameters are sent as "{}" rather than null.
	  new AndroidJavaClass(AppEventBridgeClass).CallStatic("report", eventName, @params == null ? "{}" : @params.toJson());
  }
}

} // End namespace
