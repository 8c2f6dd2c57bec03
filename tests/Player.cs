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

  /// <summary>
  /// Gives what the console and the demo's log box gained.
  /// </summary>
  public string Press (params string[] lines)
  {
    return Console (() => {
      foreach (string line in lines) {
        GUILayout.Line = line;
        demo.SendMessage ("OnGUI");
        System.Console.Write (GUILayout.BoxText.Substring (shown.Length));
        shown = GUILayout.BoxText;
      }
    });
  }

  public static string Console (Action action)
  {
    StringWriter output = new StringWriter ();
    System.Console.SetOut (output);
    System.Console.SetError (output);
    action ();
    return output.ToString ();
  }
}
