namespace Evsarix
{
  /// <summary>
  /// Hands the native messages it knows to the callback interfaces that the callback implements.
  /// </summary>
  public interface IEvsarixCallbackUnityMessageHandler
  {
    void HandleMessage (EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback);
  }
}
