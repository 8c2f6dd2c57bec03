/*
 * Splits a native message into Method and Params. If the decoded value is not an object, or
 * "params" is not an object, Params becomes an empty table, so Params is never null; a missing or
 * non-string "method" gives a null Method.
 */
using System.Collections;

namespace Evsarix
{
  /// <summary>
  /// A native message: {"method": ..., "params": {...}}.
  /// </summary>
  public class EvsarixCallbackUnityMessage
  {
    public EvsarixCallbackUnityMessage (string json)
    {
      Hashtable message = MiniJSON.jsonDecode (json) as Hashtable ?? new Hashtable ();
      Method = message.OptString ("method", null);
      Params = message.OptTable ("params", new Hashtable ());
    }

    public string Method { get; private set; }

    public Hashtable Params { get; private set; }
  }
}
