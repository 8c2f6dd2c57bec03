/*
 * Keeps one AndroidJavaClass per class name in the shared INSTANCE. The first request for a name
 * creates it, and later requests return that same object; Evsarix.cs makes its bridge calls
 * through this.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evsarix
{
  /// <summary>
  /// Keeps one AndroidJavaClass per bridge class name.
  /// </summary>
  public class ReferenceManager
  {
    public static readonly ReferenceManager INSTANCE = new ReferenceManager ();

    private readonly Dictionary<string, AndroidJavaClass> classes = new Dictionary<string, AndroidJavaClass> ();

    public AndroidJavaClass GetAndroidJavaClass (string className)
    {
      if (!classes.ContainsKey (className)) {
        classes [className] = new AndroidJavaClass (className);
      }
      return classes [className];
    }
  }
}
