/*
 * When an arrow starts, it counts down GameManager.noOfArrowToHit, gets a Rigidbody pushed along
 * its own negative y axis, detaches and is destroyed six seconds later. On striking an object
 * tagged Apple, it scores once, spawns an effect at the contact point and splits the apple into
 * physics pieces. It then slows time to 0.3 and restores it later, while the GameManager object
 * receives messages for text, shuffling and level checks.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Arrow handler. script hangled the hit condition and the apple splitting
/// </summary>

public class ArrowHandler : MonoBehaviour
{
	private GameObject GameM;
		
	public GameObject camObj;

	void Start ()
	{
		GameManager.noOfArrowToHit--;
		GameM = GameObject.Find("GameManager");
		gameObject.AddComponent<Rigidbody>();
		// Acceleration mode ignores mass, and the relative force acts in the arrow's local space.
		GetComponent<Rigidbody>().AddRelativeForce(0,-1100,10, ForceMode.Acceleration);
		transform.parent = null;

		GameM.SendMessage("SetTextInGame");
		Destroy(gameObject,6);

	}

	IEnumerator ResetTime()
	{
		yield return new WaitForSeconds(1.2f);
		// WaitForSeconds counts scaled time, so at a time scale of 0.3 this 1.2 second wait lasts
		// about 4 real seconds.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
    /// help to find the apple object and hit logic
    /// </summary>
	void OnCollisionEnter(Collision col)
	{
		Debug.Log(col.gameObject.name);
		if (col.gameObject.tag == "Apple")
		{
			gameObject.name = "alreadyHitArrow";
			// Clearing the tag keeps a second arrow from scoring the same apple again.
			col.gameObject.tag = "Untagged";
			GameManager.applehitted++;
			ContactPoint contact = col.contacts[0];
			GameObject particle = Instantiate(Resources.Load("AppleEffect")) as GameObject;
			particle.transform.position = contact.point;
			splitApple(col.gameObject);

			Time.timeScale =0.3f;
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + GameManager.scoreInt);
			Debug.Log(PlayerPrefs.GetInt("Score"));

			StartCoroutine(ResetTime());
		}
	}

	/// <summary>
    /// Splits the apple.
    /// </summary>
    /// <param name="apple">Apple.</param>
	void splitApple(GameObject apple)
	{
		GameObject apple1 = apple.transform.FindChild("slice1").gameObject;
		GameObject apple2 = apple.transform.FindChild("slice2").gameObject;
		GameObject apple3 = apple.transform.FindChild("not").gameObject;


		apple1.AddComponent<Rigidbody>();
		apple2.AddComponent<Rigidbody>();
		apple3.AddComponent<Rigidbody>();

		apple1.AddComponent<BoxCollider>();
		apple2.AddComponent<BoxCollider>();
		apple3.AddComponent<BoxCollider>();

		if(!GameM)
		{
			GameM = FindObjectOfType<GameManager>().gameObject;
		}

		GameM.SendMessage("CheckForAppleSuffle");
		GameM.SendMessage("CheckForLevelComplete");

		// When there is no diefatyGuy target, the apple's own child camera is switched on instead.
		if(GameManager.diefatyGuy==null)
		{
			apple.transform.FindChild("Camera").GetComponent<Camera>().enabled = true;
		}

		Destroy(apple,1);
	}
}
