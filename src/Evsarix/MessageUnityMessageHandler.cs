/*
 * Passes the three message kinds to an IMessageCallback, each with its own params table:
 * textMessage, untypedMessage or pushMessage. Unlike the AppState and banner handlers, the default
 * here is null, so a message without its table reaches the callback as null. Any other method
 * name, or a callback without IMessageCallback, is ignored.
 */
namespace Evsarix
{
  /// <summary>
  /// Turns the native text, untyped and push messages into calls on an IMessageCallback.
  /// </summary>
  public class MessageUnityMessageHandler : IEvsarixCallbackUnityMessageHandler
  {
    public void HandleMessage (EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
    {
      IMessageCallback messageCallback = evsarixCallback as IMessageCallback;
      if (messageCallback == null) {
        return;
      }
      switch (evsarixUnityMessage.Method) {
      case "onTextMessageReceive":
        messageCallback.OnTextMessageReceive (evsarixUnityMessage.Params.OptTable ("textMessage", null));
        break;
      case "onUntypedMessageReceive":
        messageCallback.OnUntypedMessageReceive (evsarixUnityMessage.Params.OptTable ("untypedMessage", null));
        break;
      case "onPushMessageReceive":
        messageCallback.OnPushMessageReceive (evsarixUnityMessage.Params.OptTable ("pushMessage", null));
        break;
      }
    }
  }
}
