// Stand-in for the Unity player: creates the demo's game object, calls Start, then for each line
// typed runs one OnGUI pass and prints what the demo's log box gained. A line is a button caption
// (its line breaks read as spaces; "AppState/Restore" picks the button under that heading where a
// caption stands twice) or "label=text" to type into the text field after that label.
using System;
using UnityEngine;

GameObject demo = new GameObject ("EvsarixUnityDemo");
demo.AddComponent<EvsarixUnityDemo> ();
demo.SendMessage ("Start");
string shown = "";
for (string line; (line = Console.ReadLine ()) != null;) {
  GUILayout.Line = line;
  demo.SendMessage ("OnGUI");
  MonoBehaviour.EndFrame ();
  Console.Write (GUILayout.BoxText.Substring (shown.Length));
  shown = GUILayout.BoxText;
}
