using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

/// <summary>
/// Sounds on off.
/// </summary>
public class SoundOnOff : MonoBehaviour {

	/// <summary>
	/// The on texture.
	/// </summary>
	public Sprite onTexture;
	/// <summary>
	/// The off texture.
	/// </summary>
	public Sprite OffTexture;

	/// <summary>
	/// Runs in Awake so the saved setting reaches the volume and icon before any Start or first
	/// frame.
	/// </summary>
	void Awake () {
		FirstTimeSoundOn ();
		CheckSound ();
	}

	void Start () {

	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {

	}
	/// <summary>
	/// Firsts the time sound on.
	/// </summary>
	void FirstTimeSoundOn()
	{
		// GetInt returns 0 for a missing key, so this runs only on the first launch.
		if (PlayerPrefs.GetInt ("OneTimeSoundCheck") == 0) {
			Debug.Log("SoundOn");
			PlayerPrefs.SetString ("Sound", "On");
			PlayerPrefs.SetInt("OneTimeSoundCheck",1);
			AudioListener.volume = 1;
		}
	}
	/// <summary>
	/// Checks the sound.
	/// </summary>
	void CheckSound()
	{

		// Any value other than "On", including the empty string returned for a missing key, counts
		// as off.
		if (PlayerPrefs.GetString ("Sound") != "On") {
			AudioListener.volume = 0;
			transform.GetComponent<Image>().sprite = OffTexture;
			

		} else {
			AudioListener.volume = 1;
			transform.GetComponent<Image>().sprite = onTexture;
		}
	}
	/// <summary>
	/// Switchs the sound.
	/// </summary>
	public void SwitchSound()
	{
		// Reads the stored setting, not the current volume, to decide which way to flip.
		if (PlayerPrefs.GetString ("Sound") != "On") {
			
			transform.GetComponent<Image>().sprite = onTexture;
			Debug.Log("On");
			PlayerPrefs.SetString ("Sound", "On");
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
			transform.GetComponent<Image>().sprite = OffTexture;
			PlayerPrefs.SetString ("Sound", "Off");

			Debug.Log("Off");
		}
	}
}
