using System;

namespace Evsarix.AppState
{
  /// <summary>
  /// A call that the native AppState refused.
  /// </summary>
  public class AppStateException : Exception
  {
    public AppStateException (string message) : base (message)
    {
    }
  }
}
