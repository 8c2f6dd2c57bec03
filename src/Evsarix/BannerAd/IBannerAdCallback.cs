namespace Evsarix.BannerAd
{
  /// <summary>
  /// Gets each banner that has loaded.
  /// </summary>
  public interface IBannerAdCallback : IEvsarixCallback
  {
    void OnBannerAdLoad (BannerAdResponse bannerAdResponse);
  }
}
