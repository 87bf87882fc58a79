// Stand-in for the iTween plug-in. Nothing is drawn here, so a tween ends at once where it would end:
// a shake where it began, ScaleTo and RotateTo at the scale or rotation they go to.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ShakePosition (GameObject target, Hashtable args) { }

	public static void ScaleTo (GameObject target, Hashtable args) {
		target.transform.localScale = To (target.transform.localScale, args);
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		target.transform.eulerAngles = To (target.transform.eulerAngles, args);
	}

	static Vector3 To (Vector3 v, Hashtable args) {
		if (args.ContainsKey ("x")) v.x = Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y")) v.y = Convert.ToSingle (args ["y"]);
		if (args.ContainsKey ("z")) v.z = Convert.ToSingle (args ["z"]);
		return v;
	}
}
