using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives a demo as stubs/Player does, one OnGUI pass a line. Shared has pressed Add Callback and
/// Register ApiHandler; it is the only demo whose callback is added.
/// </summary>
public class Player
{
  public static readonly Player Shared = new Player ("Add Callback", "Register ApiHandler");
  readonly GameObject demo = new GameObject ("EvsarixUnityDemo");
  string shown = "";

  public Player (params string[] lines)
  {
    demo.AddComponent<EvsarixUnityDemo> ();
    demo.SendMessage ("Start");
    Press (lines);
  }

  public string Press (params string[] lines)
  {
    return Run (() => {
      foreach (string line in lines) {
        GUILayout.Line = line;
        demo.SendMessage ("OnGUI");
        MonoBehaviour.EndFrame ();
      }
    });
  }

  /// <summary>
  /// Gives what the console and the demo's log box gained while the action ran.
  /// </summary>
  public string Run (Action action)
  {
    StringWriter output = new StringWriter ();
    Console.SetOut (output);
    Console.SetError (output);
    action ();
    GUILayout.Line = null;
    demo.SendMessage ("OnGUI");
    output.Write (GUILayout.BoxText.Substring (shown.Length));
    shown = GUILayout.BoxText;
    return output.ToString ();
  }
}
