// Stand-in for the native AppState bridge and the game server that keeps the state: state per
// owner in memory; save writes the owner's state to appstate.json in persistentDataPath, which is
// read back when the stand-in starts. A refused call throws, as the Java side does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace evsarix.unity.androidbridge.appstate
{
  public class AppStateBridge
  {
    static readonly string file = Path.Combine (Application.persistentDataPath, "appstate.json");
    static readonly Hashtable saved = File.Exists (file) ? (Hashtable)MiniJSON.jsonDecode (File.ReadAllText (file)) : new Hashtable ();
    static readonly Dictionary<string, Hashtable> states = saved.Keys.Cast<string> ().ToDictionary (owner => owner, owner => new Hashtable ((Hashtable)saved [owner]));
    static readonly Dictionary<string, Hashtable> backups = new Dictionary<string, Hashtable> ();
    static readonly Dictionary<string, string> conflicts = new Dictionary<string, string> ();

    static Hashtable State (string owner, string name = "-")
    {
      if (string.IsNullOrEmpty (owner) || string.IsNullOrEmpty (name)) {
        throw new ArgumentException ("owner and name must not be empty");
      }
      if (!states.ContainsKey (owner)) {
        states [owner] = new Hashtable ();
      }
      return states [owner];
    }

    public static string get (string owner, string name)
    {
      return State (owner, name) [name] as string;
    }

    public static void set (string owner, string name, string value)
    {
      State (owner, name) [name] = value;
    }

    public static bool containsName (string owner, string name)
    {
      return State (owner, name).ContainsKey (name);
    }

    public static string getNames (string owner)
    {
      ArrayList names = new ArrayList (State (owner).Keys);
      names.Sort ();
      return MiniJSON.jsonEncode (names);
    }

    public static void unset (string owner, string name)
    {
      State (owner, name).Remove (name);
    }

    public static void save (string owner)
    {
      saved [owner] = new Hashtable (State (owner));
      File.WriteAllText (file, saved.toJson ());
      EvsarixBridge.Log ("save", owner, "to", file);
    }

    /// <summary>
    /// Over a stored backup that differs from the state, reports a conflict and waits for its
    /// resolution.
    /// </summary>
    public static void backup (string owner)
    {
      Hashtable state = State (owner), stored;
      if (backups.TryGetValue (owner, out stored) && (stored.Count != state.Count || state.Keys.Cast<object> ().Any (name => !Equals (state [name], stored [name])))) {
        string objectId = "conflict-" + (conflicts.Count + 1);
        conflicts [objectId] = owner;
        EvsarixBridge.Log ("backup", owner, "differs from the stored backup:", objectId);
        EvsarixBridge.Send ("onAppStateConflict", new Hashtable { { "appStateConflict", new Hashtable { { "objectId", objectId }, { "owner", owner } } } });
        return;
      }
      backups [owner] = new Hashtable (state);
    }

    public static void restore (string owner)
    {
      State (owner);
      if (!backups.ContainsKey (owner)) {
        throw new InvalidOperationException ("no backup for " + owner);
      }
      states [owner] = new Hashtable (backups [owner]);
    }

    public static void resolveConflictByReplace (string objectId)
    {
      backups [conflicts [objectId]] = new Hashtable (State (conflicts [objectId]));
      EvsarixBridge.Log (objectId, "resolved: the state replaced the backup");
    }

    public static void resolveConflictByRestore (string objectId)
    {
      restore (conflicts [objectId]);
      EvsarixBridge.Log (objectId, "resolved: the backup was restored");
    }
  }
}
