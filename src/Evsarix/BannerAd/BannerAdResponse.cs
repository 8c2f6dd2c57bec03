/*
 * Holds a banner's native id and sends hide, show and remove requests for it to the BannerAds
 * bridge class, making a new AndroidJavaClass for each call. No state is kept on this side, so
 * calls made after Remove are still sent.
 */
using UnityEngine;

namespace Evsarix.BannerAd
{
  /// <summary>
  /// A loaded banner, which the native side holds.
  /// </summary>
  public class BannerAdResponse : BridgedObject
  {
    public BannerAdResponse (string objectId) : base (objectId)
    {
    }

    #region Public Methods

    public void Hide ()
    {
      new AndroidJavaClass (BannerAds.BannerAdsBridgeClass).CallStatic ("hideBannerAd", ObjectId);
    }

    public void Show ()
    {
      new AndroidJavaClass (BannerAds.BannerAdsBridgeClass).CallStatic ("showBannerAd", ObjectId);
    }

    public void Remove ()
    {
      new AndroidJavaClass (BannerAds.BannerAdsBridgeClass).CallStatic ("removeBannerAd", ObjectId);
    }

    #endregion
  }
}
