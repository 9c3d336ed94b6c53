/*
 * Calls Contoller.Result once when a trigger overlaps this object after the spin finishes, then
 * ignores further overlaps for three seconds.
 */
using UnityEngine;
using System.Collections;

public class Patern : MonoBehaviour
{

	Contoller script ;
	bool isFinish=false;

	// Use this for initialization
	void Start ()
	{
		script=GameObject.Find("Script").GetComponent<Contoller>();

	}

	void OnTriggerStay2D (Collider2D other)
	{

		if (script.isSpinFinish&&!isFinish) {
			isFinish=true;
			script.Result();
			StartCoroutine(EnableTrue());

		} 
	}
	IEnumerator EnableTrue ()
	{
		yield return new WaitForSeconds(3);
		isFinish = false;
	}
}
