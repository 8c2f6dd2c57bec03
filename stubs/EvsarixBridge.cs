// Stand-in for the native Android SDK's bridge classes (the Java classes' full names) and the game
// server behind them: each prints what it does, as the native log would, and answers from what it
// was given and from its data file native.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.unity3d.player;

namespace evsarix.unity.androidbridge
{
  public class EvsarixBridge
  {
    /// <summary>
    /// The data file: cargo, API methods and the store's catalog.
    /// </summary>
    public static readonly Hashtable Data = (Hashtable)MiniJSON.jsonDecode (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "native.json")));

    public static string getDeviceId ()
    {
      return Environment.MachineName;
    }

    public static string getCargo ()
    {
      return MiniJSON.jsonEncode (Data ["cargo"]);
    }

    public static bool isReady ()
    {
      return Data != null;
    }

    /// <summary>
    /// Answers onApiResponse for a method that the data file lists, else onApiFailure.
    /// </summary>
    public static void executeApi (string method, string payloadJson)
    {
      Log ("executeApi", method, payloadJson);
      Hashtable answer = new Hashtable { { "method", method }, { "payload", MiniJSON.jsonDecode (payloadJson) } };
      if (((ArrayList)Data ["apis"]).Contains (method)) {
        Send ("onApiResponse", answer);
        return;
      }
      answer ["exceptions"] = new ArrayList { new Hashtable { { "type", "ApiNotFoundException" }, { "message", "unknown API method " + method } } };
      Send ("onApiFailure", answer);
    }

    public static void Send (string method, Hashtable @params)
    {
      UnityPlayer.UnitySendMessage ("Evsarix", "OnCallbackMessage", new Hashtable { { "method", method }, { "params", @params } }.toJson ());
    }

    public static void Log (params object[] parts)
    {
      Console.WriteLine ("[native] " + string.Join (" ", parts));
    }
  }
}

namespace evsarix.unity.androidbridge.appevent
{
  public class AppEventsBridge
  {
    public static void report (string eventName)
    {
      report (eventName, "{}");
    }

    public static void report (string eventName, string paramsJson)
    {
      EvsarixBridge.Log ("report", eventName, paramsJson);
    }
  }
}

namespace evsarix.unity.androidbridge.takeover
{
  public class TakeoversBridge
  {
    static bool showBuiltinUI = true;
    static readonly HashSet<string> loaded = new HashSet<string> ();

    public static void setShowBuiltinUI (bool show)
    {
      showBuiltinUI = show;
      EvsarixBridge.Log ("setShowBuiltinUI", show);
    }

    public static void loadTakeover (string name, string feature, string cargoJson)
    {
      loaded.Add (feature);
      EvsarixBridge.Log ("loadTakeover", name, feature, cargoJson, showBuiltinUI ? "shown by the built-in UI" : "not shown: the built-in UI is off");
    }

    public static bool hasTakeover (string eventName)
    {
      return loaded.Contains (eventName);
    }
  }
}

namespace evsarix.unity.androidbridge.bannerad
{
  public class BannerAdsBridge
  {
    static readonly Dictionary<string, object[]> settings = new Dictionary<string, object[]> ();
    static readonly Dictionary<string, string> banners = new Dictionary<string, string> ();

    public static void setDefaultBannerAd (string position, string size, bool autoShow)
    {
      registerBannerAd ("default", position, size, autoShow);
    }

    public static void registerBannerAd (string zone, string position, string size, bool autoShow)
    {
      settings [zone] = new object[] { position, size, autoShow };
      EvsarixBridge.Log ("registerBannerAd", zone, position, size, autoShow);
    }

    /// <summary>
    /// Loads a banner with the zone's settings, else the default ones.
    /// </summary>
    public static void loadBannerAd (string zone, string cargoJson)
    {
      object[] zoneSettings = settings.GetValueOrDefault (zone) ?? settings ["default"];
      string objectId = "banner-" + (banners.Count + 1);
      banners [objectId] = (bool)zoneSettings [2] ? "shown" : "hidden";
      EvsarixBridge.Log ("loadBannerAd", zone, cargoJson, objectId, zoneSettings [0], zoneSettings [1], banners [objectId]);
      EvsarixBridge.Send ("onBannerAdLoad", new Hashtable { { "bannerAdResponse", new Hashtable { { "objectId", objectId } } } });
    }

    public static void hideBannerAd (string objectId)
    {
      SetState (objectId, "hidden");
    }

    public static void showBannerAd (string objectId)
    {
      SetState (objectId, "shown");
    }

    public static void removeBannerAd (string objectId)
    {
      SetState (objectId, "removed");
    }

    static void SetState (string objectId, string state)
    {
      bool loaded = banners.ContainsKey (objectId) && banners [objectId] != "removed";
      EvsarixBridge.Log (objectId, loaded ? banners [objectId] = state : "is not loaded");
    }
  }
}

namespace evsarix.unity.androidbridge.facebook
{
  /// <summary>
  /// Facebook sign-in can't be had here: this keeps whether the user is logged in and prints each
  /// request with its decoded parameters.
  /// </summary>
  public class FacebookBridge
  {
    static bool loggedIn;

    public static void loginForRead ()
    {
      loggedIn = true;
      Request ("loginForRead");
    }

    public static void logout ()
    {
      loggedIn = false;
      Request ("logout");
    }

    public static void showDialog (string dialog, string paramsJson, string cargoJson)
    {
      Request ("showDialog", dialog, Decoded (paramsJson), Decoded (cargoJson));
    }

    public static void executeApi (string graphPath, string paramsJson, string permissionsJson, string httpMethod)
    {
      Request ("executeApi", graphPath, Decoded (paramsJson), Decoded (permissionsJson), httpMethod);
    }

    public static void executeUploadPhotoApi (string filePath, string paramsJson, string cargoJson)
    {
      Request ("executeUploadPhotoApi", filePath, File.ReadAllBytes (filePath).Length, "bytes", Decoded (paramsJson), Decoded (cargoJson));
    }

    static void Request (params object[] parts)
    {
      EvsarixBridge.Log (string.Join (" ", parts), loggedIn ? "(logged in)" : "(logged out)");
    }

    static string Decoded (string json)
    {
      IEnumerable items = (IEnumerable)MiniJSON.jsonDecode (json);
      return "[" + string.Join (", ", items.Cast<object> ().Select (item => item is DictionaryEntry entry ? entry.Key + "=" + entry.Value : item)) + "]";
    }
  }
}

namespace evsarix.unity.androidbridge
{
  /// <summary>
  /// The native SDK's test hooks: each sends a message as the native side does when it receives one.
  /// </summary>
  public class Test
  {
    public static void onTextMessageReceive ()
    {
      Send ("onTextMessageReceive", "textMessage", "Hello from the native side");
    }

    public static void onUntypedMessageReceive ()
    {
      Send ("onUntypedMessageReceive", "untypedMessage", "An untyped message");
    }

    public static void onPushMessageReceive ()
    {
      Send ("onPushMessageReceive", "pushMessage", "A push message");
    }

    public static void apiResponse ()
    {
      EvsarixBridge.Send ("onApiResponse", new Hashtable { { "method", "myApi" }, { "payload", new Hashtable { { "text", "A response from Test" } } } });
    }

    /// <summary>
    /// A product message without its quantity, so handling it throws.
    /// </summary>
    public static void crashCallback ()
    {
      Send ("onProductMessageReceive", "productMessage", "A product message without its quantity");
    }

    static void Send (string method, string key, string text)
    {
      EvsarixBridge.Log (method, text);
      EvsarixBridge.Send (method, new Hashtable { { key, new Hashtable { { "text", text } } } });
    }
  }
}

namespace com.unity3d.player
{
  /// <summary>
  /// Unity's Java class: hands the message to the game object's components at once.
  /// </summary>
  public class UnityPlayer
  {
    public static void UnitySendMessage (string gameObject, string methodName, string message)
    {
      UnityEngine.GameObject.Find (gameObject)?.SendMessage (methodName, message);
    }
  }
}
