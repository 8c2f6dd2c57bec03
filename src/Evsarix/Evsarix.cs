using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evsarix.AppState;
using Evsarix.BannerAd;
using Evsarix.VirtualStore;

namespace Evsarix
{
  /// <summary>
  /// The SDK's core: the game object "Evsarix" that receives the native messages and hands them
  /// to the API handlers and the game's callbacks.
  /// </summary>
  public class Evsarix : MonoBehaviour
  {
    #region Constants

    public const string EvsarixBridgeClass = "evsarix.unity.androidbridge.EvsarixBridge";

    #endregion

    #region Fields

    private static Evsarix instance;
    private readonly List<IEvsarixCallback> callbacks = new List<IEvsarixCallback> ();
    private readonly Dictionary<string, IApiHandler> apiHandlers = new Dictionary<string, IApiHandler> ();
    private static readonly IEvsarixCallbackUnityMessageHandler[] messageHandlers = {
      new VirtualStoreUnityMessageHandler (),
      new BannerAdUnityMessageHandler (),
      new AppStateUnityMessageHandler (),
      new MessageUnityMessageHandler ()
    };

    #endregion

    #region Properties

    /// <summary>
    /// Creates the game object on first use.
    /// </summary>
    public static Evsarix Instance {
      get {
        if (instance == null) {
          instance = new GameObject ("Evsarix").AddComponent<Evsarix> ();
        }
        return instance;
      }
    }

    public bool IsReady {
      get { return ReferenceManager.INSTANCE.GetAndroidJavaClass (EvsarixBridgeClass).CallStatic<bool> ("isReady"); }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// From now on the callback gets the native messages, once however often it is added.
    /// </summary>
    public static void AddCallback (IEvsarixCallback callback)
    {
      if (!Instance.callbacks.Contains (callback)) {
        Instance.callbacks.Add (callback);
      }
    }

    /// <summary>
    /// The handler gets the answers to the API method that it names.
    /// </summary>
    public static void RegisterApiHandler (IApiHandler apiHandler)
    {
      Instance.apiHandlers [apiHandler.GetApiMethod ()] = apiHandler;
    }

    public static void ExecuteApi (string method, Hashtable payload)
    {
      ReferenceManager.INSTANCE.GetAndroidJavaClass (EvsarixBridgeClass).CallStatic ("executeApi", method, payload.toJson ());
    }

    public string GetDeviceId ()
    {
      return ReferenceManager.INSTANCE.GetAndroidJavaClass (EvsarixBridgeClass).CallStatic<string> ("getDeviceId");
    }

    public Hashtable GetCargo ()
    {
      return MiniJSON.jsonDecode (ReferenceManager.INSTANCE.GetAndroidJavaClass (EvsarixBridgeClass).CallStatic<string> ("getCargo")) as Hashtable;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Called by the native side through UnitySendMessage with {"method": ..., "params": {...}}.
    /// </summary>
    private void OnCallbackMessage (string json)
    {
      EvsarixCallbackUnityMessage message = new EvsarixCallbackUnityMessage (json);
      if (message.Method == "onApiResponse" || message.Method == "onApiFailure") {
        IApiHandler apiHandler;
        if (apiHandlers.TryGetValue (message.Params.OptString ("method", ""), out apiHandler)) {
          Hashtable payload = message.Params.OptTable ("payload", null);
          if (message.Method == "onApiResponse") {
            apiHandler.HandleResponse (payload);
          } else {
            apiHandler.HandlerFailure (payload, message.Params ["exceptions"] as ArrayList);
          }
        }
        return;
      }
      foreach (IEvsarixCallback callback in callbacks.ToArray ()) {
        foreach (IEvsarixCallbackUnityMessageHandler messageHandler in messageHandlers) {
          messageHandler.HandleMessage (message, callback);
        }
      }
    }

    #endregion
  }
}
