// Stand-in for the iTween plug-in. Nothing is drawn here, so the tweens do nothing.
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ShakePosition (GameObject target, Hashtable args) { }

	public static void ScaleTo (GameObject target, Hashtable args) { }

	public static void RotateTo (GameObject target, Hashtable args) { }
}
