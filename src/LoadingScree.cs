/*
 * Cycles a splash image through the bgs sprites every two seconds with a fade out and back in,
 * then stops cycling and loads scene index 1 once the list is used up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScree : MonoBehaviour {

	public List<Sprite> bgs;
	public UI2DSprite bg;
	int cnt;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("changeBg", 2.0f, 2.0f);
		cnt = 0;
	}
	
	void changeBg()
	{
		cnt++;
		TweenAlpha.Begin(bg.gameObject,.5f,0);
		StartCoroutine (nextImg());
		StartCoroutine (canccelInvoke());
	}

	IEnumerator nextImg()
	{

		yield return new WaitForSeconds(0.8f);

		// With three sprites, ticks at 2, 4 and 6 s set cnt to 1, 2 and 3, and the third tick
		// skips the swap so canccelInvoke loads the scene.
		if (bgs.Count != 1 && bgs.Count != cnt) 
		{
			bg.sprite2D = bgs [cnt];
		}

		TweenAlpha.Begin(bg.gameObject,.3f,1);

	}

	IEnumerator canccelInvoke()
	{
		yield return new WaitForSeconds(0.8f);

		if (bgs.Count == 1 || bgs.Count == cnt) 
		{
			CancelInvoke ("changeBg");
			Application.LoadLevel (1);

		}	
	}

}
