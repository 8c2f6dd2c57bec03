/*
 * For a callback that implements IBannerAdCallback, an onBannerAdLoad message becomes a
 * BannerAdResponse built from params.bannerAdResponse.objectId. If the table or the id is missing,
 * the response still arrives, with a null ObjectId. Other messages are ignored.
 */
using System.Collections;

namespace Evsarix.BannerAd
{
  /// <summary>
  /// Turns the native onBannerAdLoad message into a call on an IBannerAdCallback.
  /// </summary>
  public class BannerAdUnityMessageHandler : IEvsarixCallbackUnityMessageHandler
  {
    public void HandleMessage (EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
    {
      IBannerAdCallback bannerAdCallback = evsarixCallback as IBannerAdCallback;
      if (bannerAdCallback != null && evsarixUnityMessage.Method == "onBannerAdLoad") {
        Hashtable response = evsarixUnityMessage.Params.OptTable ("bannerAdResponse", new Hashtable ());
        bannerAdCallback.OnBannerAdLoad (new BannerAdResponse (response.OptString ("objectId", null)));
      }
    }
  }
}
