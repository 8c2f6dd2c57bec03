using System.Collections;

namespace Evsarix
{
  /// <summary>
  /// Gets the answers to one API method, the one that GetApiMethod names.
  /// </summary>
  public interface IApiHandler
  {
    string GetApiMethod ();

    void HandleResponse (Hashtable apiPayload);

    void HandlerFailure (Hashtable apiPayload, ArrayList exceptions);
  }
}
