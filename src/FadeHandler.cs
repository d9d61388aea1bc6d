/*
 * Fades the object to half alpha over 0.65 seconds and then to fully transparent over 0.5 seconds.
 * Both tweens have a 0.1 second delay, so the second fade begins at 0.75 seconds, just as the
 * first ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class FadeHandler : MonoBehaviour
{

		void Start ()
		{
				StartCoroutine (FadeIt ());

		}

		IEnumerator FadeIt ()
		{
				

				iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0.5, "time", 0.65, "delay", 0.1f, "easetype", "easeOutQuint"));
				yield return new WaitForSeconds (0.65f);
				iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0, "time", 0.5, "delay", 0.1, "easetype", "easeOutQuint"));
		}

		void Update ()
		{
				
		}
}
