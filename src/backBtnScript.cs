using UnityEngine;

public class backBtnScript : MonoBehaviour {

	public string currentScreen;

	public static backBtnScript instance = null;

	// Use this for initialization

	void Awake()
	{
		instance = this;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Escape always reloads the Login scene, whatever currentScreen holds.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Login");
		
		}
	}
}
