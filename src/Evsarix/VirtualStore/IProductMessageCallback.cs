namespace Evsarix.VirtualStore
{
  /// <summary>
  /// Gets the product messages that the native side receives.
  /// </summary>
  public interface IProductMessageCallback : IEvsarixCallback
  {
    void OnProductMessageReceive (ProductMessage productMessage);
  }
}
