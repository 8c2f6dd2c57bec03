namespace Evsarix.BannerAd
{
  /// <summary>
  /// A banner's size in pixels.
  /// </summary>
  public enum BannerSize
  {
    Size320x50
  }
}
