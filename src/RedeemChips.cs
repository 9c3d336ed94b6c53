/*
 * Validates a redeem form against the locally stored GoldChips balance. On success it deducts the
 * entered amount, returns to Login's screen[1] and passes the email and amount to ParseNames for
 * the web request. Warnings use the same scale-in, scale-out label as ParseNames.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
public class RedeemChips : MonoBehaviour {
	public	UIInput 	txtEmailId,txtCoins;
	public	GameObject	lblWarning;

	// Use this for initialization
	void Start () {

	}
	public void makeWarningVisible(string Msg)
	{
		TweenScale.Begin(lblWarning,0.3f,new Vector3(1,1,1));
		lblWarning.SetActive(true);
		lblWarning.GetComponent<UILabel>().text	=	Msg;
		
		StartCoroutine(hideWarning());
		
	}
	
	IEnumerator hideWarning()
	{
		yield return new WaitForSeconds(1.3f);
		TweenScale.Begin(lblWarning,1f,Vector3.zero);
	}
	public bool IsValidEmailAddress(string s)
	{
		if (string.IsNullOrEmpty(s))
			return false;
		Regex regex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
		return regex.IsMatch(s) && !s.EndsWith(".");
	}

	bool checkForEmailAndChips()
	{
		float coins		=	PlayerPrefs.GetFloat("GoldChips");
		float enterdCoins;
		// Text that cannot be parsed gives 0, which the later check rejects.
		float.TryParse(txtCoins.value,out enterdCoins);
		// Entering exactly the balance is allowed; for example, 50 against a balance of 50 passes.
		if(coins		<	enterdCoins)
		{
			makeWarningVisible("The Gold Coins should be less than "+coins);
			return false;
		}

		// Beyond the regex, this check also requires more than five characters.
		if(!IsValidEmailAddress(txtEmailId.value) ||	txtEmailId.value.Length	<=	5)
		{
			makeWarningVisible("Please Eneter Proper Email.");
			return false;
		}
		
		if(enterdCoins <= 0)
		{
			makeWarningVisible("Please Eneter Coins more than 0");
			return false;
		}
	
		return true;
	}

	public void btnRedeemSubmitPressed()//for submission of data
	{
		if(checkForEmailAndChips())
		{
			makeWarningVisible("Our Support Executive will contact you shortly.");
			StartCoroutine(hideWarning());
			Debug.Log("Submit the Data to webservice ");
			float coins		=	PlayerPrefs.GetFloat("GoldChips");
			float enterdCoins;
			float.TryParse(txtCoins.value,out enterdCoins);
			// The balance is deducted and saved locally before the web request is sent, so it
			// drops whether or not that request succeeds.
			coins		-=	enterdCoins;
			PlayerPrefs.SetFloat("GoldChips", coins);

			Login.sharedInstance.makeUIVisible(Login.sharedInstance.screen[1]);
			//now send the request to webservice
			ParseNames.sharedInstance.RedeemForWebService(txtEmailId.value,enterdCoins);
		}
	}
}
