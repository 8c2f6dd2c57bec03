/*
 * Sends banner settings and load requests to the native banner bridge. The enums go over as their
 * member names, for example BannerPosition.TOP_CENTER as "TOP_CENTER" and BannerSize.Size320x50 as
 * "Size320x50". Loading returns nothing here; the banner comes back later through the
 * onBannerAdLoad message.
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.BannerAd
{
  /// <summary>
  /// Banner settings, default and per zone, and loading; a loaded banner arrives as a
  /// BannerAdResponse through IBannerAdCallback.
  /// </summary>
  public class BannerAds
  {
    #region Constants

    public const string BannerAdsBridgeClass = "evsarix.unity.androidbridge.bannerad.BannerAdsBridge";

    #endregion

    #region Public Methods

    public static void SetDefaultBannerAd (BannerPosition position, BannerSize size, bool autoShow)
    {
      new AndroidJavaClass (BannerAdsBridgeClass).CallStatic ("setDefaultBannerAd", position.ToString (), size.ToString (), autoShow);
    }

    public static void RegisterBannerAd (string zone, BannerPosition position, BannerSize size, bool autoShow)
    {
      new AndroidJavaClass (BannerAdsBridgeClass).CallStatic ("registerBannerAd", zone, position.ToString (), size.ToString (), autoShow);
    }

    public static void LoadBannerAd (string zone, Hashtable cargo)
    {
      // A null cargo is sent as "{}", so the bridge always gets the text of a JSON object.
      new AndroidJavaClass (BannerAdsBridgeClass).CallStatic ("loadBannerAd", zone, cargo == null ? "{}" : cargo.toJson ());
    }

    #endregion
  }
}
