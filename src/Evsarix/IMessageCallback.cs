using System.Collections;

namespace Evsarix
{
  /// <summary>
  /// Gets the text, untyped and push messages that the native side receives.
  /// </summary>
  public interface IMessageCallback : IEvsarixCallback
  {
    void OnTextMessageReceive (Hashtable textMessage);

    void OnUntypedMessageReceive (Hashtable untypedMessage);

    void OnPushMessageReceive (Hashtable pushMessage);
  }
}
