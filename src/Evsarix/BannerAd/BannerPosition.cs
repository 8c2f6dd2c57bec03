namespace Evsarix.BannerAd
{
  /// <summary>
  /// Where a banner stands on the screen.
  /// </summary>
  public enum BannerPosition
  {
    TOP_CENTER,
    BOTTOM_CENTER
  }
}
