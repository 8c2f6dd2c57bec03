using UnityEngine;

namespace Evsarix.AppState
{
  /// <summary>
  /// A backup that differs from the owner's state; the native side waits for Replace or Restore.
  /// </summary>
  public class AppStateConflict : BridgedObject
  {
    public AppStateConflict (string objectId, string owner) : base (objectId)
    {
      Owner = owner;
    }

    public string Owner { get; private set; }

    #region Public Methods

    /// <summary>
    /// Stores the owner's state as the backup.
    /// </summary>
    public void Replace ()
    {
      new AndroidJavaClass (AppState.AppStateBridgeClass).CallStatic ("resolveConflictByReplace", ObjectId);
    }

    /// <summary>
    /// Puts the backup back into the owner's state.
    /// </summary>
    public void Restore ()
    {
      new AndroidJavaClass (AppState.AppStateBridgeClass).CallStatic ("resolveConflictByRestore", ObjectId);
    }

    #endregion
  }
}
