/*
 * Pages through a list of help sprites with next and previous buttons, swapping each button for
 * its alternate on the first and last page.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpScreenMgr : MonoBehaviour {
	public List<Sprite> HelpScreenContents;
	public GameObject btnNext;
	public GameObject btnPrev;
	public GameObject btnBackNext;
	public GameObject btnBackPrev;
	public UI2DSprite spriteObj;
	public GameObject Parent;
	int currentScreen;
	int totalScreens;
	// Use this for initialization
	void Start () {
		currentScreen=0;
		totalScreens =HelpScreenContents.Count;
		checkForSprite ();
	}
	
	public void btnNextPress(){
		currentScreen++;
		checkForSprite ();
	}
	public void btnPrevPress(){
		currentScreen--;
		checkForSprite ();
	}
	/// <summary>
	/// Clamps the index and sets the buttons: with three pages, page 0 hides Prev, page 2 hides
	/// Next and page 1 shows both; with one page both are hidden.
	/// </summary>
	void checkForSprite(){
		// Restores both buttons on inner pages after an end page hid one.
		if (currentScreen < totalScreens - 1) {
			btnNext.SetActive (true);
			btnBackNext.SetActive (false);
			btnPrev.SetActive (true);
			btnBackPrev.SetActive (false);
		}
		if (currentScreen <= 0) {
			btnPrev.SetActive (false);
			btnBackPrev.SetActive (true);
			currentScreen = 0;
		}
		if (currentScreen >= totalScreens - 1) {
			btnNext.SetActive (false);
			btnBackNext.SetActive (true);
			currentScreen = totalScreens-1;
		}
		spriteObj.sprite2D = HelpScreenContents[currentScreen];
	}
	public void backPress(){
		Parent.SetActive (true);
		gameObject.SetActive (false);
	}
}
