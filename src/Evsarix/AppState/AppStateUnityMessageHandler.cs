/*
 * For a callback that implements IAppStateConflictCallback, an onAppStateConflict message becomes
 * an AppStateConflict built from params.appStateConflict. If that table is missing, an empty one
 * is used, so objectId and owner arrive as null. Any other message, or any other callback type, is
 * ignored.
 */
using System.Collections;

namespace Evsarix.AppState
{
  /// <summary>
  /// Turns the native onAppStateConflict message into a call on an IAppStateConflictCallback.
  /// </summary>
  public class AppStateUnityMessageHandler : IEvsarixCallbackUnityMessageHandler
  {
    public void HandleMessage (EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
    {
      IAppStateConflictCallback conflictCallback = evsarixCallback as IAppStateConflictCallback;
      if (conflictCallback != null && evsarixUnityMessage.Method == "onAppStateConflict") {
        Hashtable conflict = evsarixUnityMessage.Params.OptTable ("appStateConflict", new Hashtable ());
        conflictCallback.OnAppStateConflict (new AppStateConflict (conflict.OptString ("objectId", null), conflict.OptString ("owner", null)));
      }
    }
  }
}
