/*
 * Shows the select button for an unlocked bow, or the buy button and price for a locked one,
 * checked once on Start against GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowButton : MonoBehaviour {

	public GameObject select_Btn;
	public GameObject buy_Btn;
	public int bowNo;

	public GameObject priceObj;

	// Use this for initialization
	void Start () {
		CheckLock ();
	
	}

	/// <summary>
	/// Public, so it can be called again to refresh the buttons when the unlock state changes.
	/// </summary>
	public void CheckLock ()
	{
		if (GameData.IsBowUnLock (bowNo))
		{
			select_Btn.SetActive (true);
			buy_Btn.SetActive (false);
			priceObj.SetActive (false);
		}
		else
		{
			select_Btn.SetActive (false);
			buy_Btn.SetActive (true);
			priceObj.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
