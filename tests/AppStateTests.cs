/*
 * Checks the demo's app state row through the shared player. Each test first types its own owner,
 * sets score to 1 and presses Set, then presses the row's buttons. The owner id in the returned
 * log is replaced by O, so the assertions can hold fixed text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AppStateTests
{
  /// <summary>
  /// A fresh Guid for each test instance keeps each test's keys apart inside the one shared demo.
  /// </summary>
  readonly string owner = "owner" + Guid.NewGuid ().ToString ("N");

  string Press (params string[] lines)
  {
    return Player.Shared.Press ("owner=" + owner, "name=score", "value=1", "Set").Replace (owner, "O") + Player.Shared.Press (lines).Replace (owner, "O");
  }

  [Fact]
  public void SetGetContainsNameGetNamesAndUnset ()
  {
    // The trailing < marks where the logged value ends, so value=2 cannot match a longer value.
    string log = Press ("name=level", "value=2", "Set", "Get", "ContainsName", "GetNames", "Unset", "ContainsName", "GetNames");
    Assert.Contains ("AppState, owner=O,name=level,value=2<", log);
    Assert.Contains ("AppState, owner=O,name=level,contains=True", log);
    Assert.Contains ("AppState, owner=O,names=level,score", log);
    Assert.Contains ("AppState, owner=O,name = level unset", log);
    Assert.Contains ("AppState, owner=O,name=level,contains=False", log);
    Assert.Contains ("AppState, owner=O,names=score<", log);
  }

  [Fact]
  public void SaveWritesTheStateThatTheNextStartReadsBack ()
  {
    Press ("Save");
    Assert.Contains ("\"" + owner + "\":{\"score\":\"1\"}", File.ReadAllText (Path.Combine (Application.persistentDataPath, "appstate.json")));
  }

  [Fact]
  public void RestoreGivesTheBackedUpValue ()
  {
    // AppState/Restore picks the Restore under the AppState heading, because that caption stands
    // twice.
    Assert.Contains ("owner=O,name=score,value=1<", Press ("Backup", "value=2", "Set", "AppState/Restore", "Get"));
  }

  [Fact]
  public void ConflictResolvedByReplaceStoresTheStateAsBackup ()
  {
    // The second Backup meets the first one's backup. Resolved by Replace, the backup becomes 2,
    // and Restore brings 2 back after score was set to 3.
    string log = Press ("Backup", "value=2", "Set", "Resolve Conflict by Replace", "Backup", "value=3", "Set", "AppState/Restore", "Get");
    Assert.Contains ("[OnAppStateConflict] owner = O, resolved by Replace", log);
    Assert.Contains ("owner=O,name=score,value=2<", log);
  }

  [Fact]
  public void ConflictResolvedByRestorePutsTheBackupBack ()
  {
    string log = Press ("Backup", "value=2", "Set", "Resolve Conflict by Restore", "Backup", "Get");
    Assert.Contains ("[OnAppStateConflict] owner = O, resolved by Restore", log);
    Assert.Contains ("owner=O,name=score,value=1<", log);
  }

  [Fact]
  public void RefusedCallsAreLoggedInRedAndTheDemoGoesOn ()
  {
    // A fresh owner has no backup, so Restore is refused. The emptied owner field makes Get
    // refused, and the last Get shows that the demo still answers.
    string log = Press ("AppState/Restore", "owner=", "Get", "owner=" + owner, "Get");
    Assert.Contains ("<color=red>Evsarix.AppState.AppStateException: java.lang.RuntimeException: no backup for O", log);
    Assert.Contains ("<color=red>Evsarix.AppState.AppStateException: java.lang.RuntimeException: owner and name must not be empty", log);
    Assert.Contains ("owner=O,name=score,value=1<", log);
  }
}
