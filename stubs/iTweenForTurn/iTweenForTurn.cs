// Stand-in for the iTween plug-in's value tween: ValueTo sends the named onUpdate message with the
// value going from "from" to "to" over "time" seconds (an int when the bounds are ints).
using System;
using System.Collections;
using UnityEngine;

public class iTweenForTurn : MonoBehaviour
{
	float from, to, time, elapsed;
	bool whole;
	string onUpdate;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		iTweenForTurn tween = target.AddComponent<iTweenForTurn> ();
		tween.from = Convert.ToSingle (args ["from"]);
		tween.to = Convert.ToSingle (args ["to"]);
		tween.time = Convert.ToSingle (args ["time"]);
		tween.whole = args ["from"] is int;
		tween.onUpdate = (string)args ["onUpdate"];
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float factor = Math.Min (1, elapsed / time);
		float value = from + (to - from) * factor;
		gameObject.SendMessage (onUpdate, whole ? (object)(int)Math.Round (value) : value);
		if (factor >= 1)
			enabled = false;
	}
}
