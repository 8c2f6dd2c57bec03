/*
 * Forwards Facebook sign-in, dialog and Graph API requests to the native Facebook bridge class,
 * making one new AndroidJavaClass per call. None of these methods returns a result. Tables and
 * lists are turned into text with MiniJSON.jsonEncode before the call, and the HTTP method goes
 * over as its enum name, so HttpMethod.GET is sent as "GET".
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.Facebook
{
  /// <summary>
  /// Facebook sign-in, dialogs and Graph API calls through the native SDK; tables and lists go over
  /// as JSON.
  /// </summary>
  public class Facebook
  {
    #region Constants

    public const string FacebookBridgeClass = "evsarix.unity.androidbridge.facebook.FacebookBridge";

    #endregion

    #region Public Methods

    public static void LoginForRead ()
    {
      new AndroidJavaClass (FacebookBridgeClass).CallStatic ("loginForRead");
    }

    public static void Logout ()
    {
      new AndroidJavaClass (FacebookBridgeClass).CallStatic ("logout");
    }

    public static void ShowDialog (string dialog, Hashtable @params, Hashtable cargo)
    {
      // Unlike BannerAds.LoadBannerAd, a null table is not replaced with "{}" here; whatever
      // jsonEncode makes of null is what gets sent.
      new AndroidJavaClass (FacebookBridgeClass).CallStatic ("showDialog", dialog, MiniJSON.jsonEncode (@params), MiniJSON.jsonEncode (cargo));
    }

    public static void ExecuteApi (string graphPath, Hashtable @params, ArrayList permissions, HttpMethod httpMethod)
    {
      new AndroidJavaClass (FacebookBridgeClass).CallStatic ("executeApi", graphPath, MiniJSON.jsonEncode (@params), MiniJSON.jsonEncode (permissions), httpMethod.ToString ());
    }

    public static void ExecuteUploadPhotoApi (string filePath, Hashtable @params, Hashtable cargo)
    {
      new AndroidJavaClass (FacebookBridgeClass).CallStatic ("executeUploadPhotoApi", filePath, MiniJSON.jsonEncode (@params), MiniJSON.jsonEncode (cargo));
    }

    #endregion
  }
}
