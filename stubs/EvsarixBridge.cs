// Stand-in for the native Android SDK's bridge classes (the Java classes' full names) and the game
// server behind them: each prints what it does, as the native log would, and answers from what it
// was given and from its data file native.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
