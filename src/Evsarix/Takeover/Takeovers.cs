/*
 * Forwards takeover settings and requests from C# to a Java bridge class through Unity's Android
 * interop, with each static member making one static call on that class.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.Takeover {
	public class Takeovers {
		public const string TakeoversBridgeClass = "evsarix.unity.androidbridge.takeover.TakeoversBridge";
		public Takeovers () {
		}
		private static bool showBuiltinUI = true;

		public static bool ShowBuiltinUI {
			get {
				return showBuiltinUI;
			}
			set {
				// The field is set before the Java call, so the getter returns the new value even
				// if that call throws.
				showBuiltinUI = value;    
				AndroidJavaClass javaClass = new AndroidJavaClass (TakeoversBridgeClass);
				javaClass.CallStatic ("setShowBuiltinUI", value);

			}
		}

		public static void LoadTakeover (String name, String feature, Hashtable cargo)
		{
			AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass (TakeoversBridgeClass);
			javaClass.CallStatic ("loadTakeover", 
                name, 
                feature, 
                cargo == null? "{}" : cargo.toJson()
			);
		}
		public static bool HasTakeover(String eventName ) {
			AndroidJavaClass javaClass = new AndroidJavaClass (TakeoversBridgeClass);
			return javaClass.CallStatic<bool> ("hasTakeover", eventName);
		}
	}
}
