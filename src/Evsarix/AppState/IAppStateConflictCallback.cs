namespace Evsarix.AppState
{
  /// <summary>
  /// Gets each AppState conflict, to answer it with Replace or Restore.
  /// </summary>
  public interface IAppStateConflictCallback : IEvsarixCallback
  {
    void OnAppStateConflict (AppStateConflict appStateConflict);
  }
}
