/*
 * Plays a three-step tutorial on level 1, showing each step's object for six seconds in turn, then
 * destroys the whole helper object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelpManager : MonoBehaviour {

    public GameObject first;
    public GameObject second;
    public GameObject third;
	// Use this for initialization
	void Start ()
    {
        // Any other saved level leaves all three steps hidden and the object in place.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            StartCoroutine(ShowHelp());
        }

    }

    IEnumerator ShowHelp()
    {
        first.gameObject.SetActive (true );
        yield return new WaitForSeconds(6);
        first.gameObject.SetActive(false );
        second.gameObject.SetActive(true );
        yield return new WaitForSeconds(6);
        second.gameObject.SetActive(false);
        third.gameObject.SetActive(true);
        yield return new WaitForSeconds(6);
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
