/*
 * Turns on gravity for the attached Rigidbody two seconds of scaled time after Start; the
 * collision handler is empty.
 */
using UnityEngine;
using System.Collections;

public class EnableRigidbody : MonoBehaviour
{
	
	void Start ()
	{
        StartCoroutine(EnableGravity());

	}

	IEnumerator EnableGravity()
	{
		yield return new WaitForSeconds(2.0f);
		GetComponent<Rigidbody>().useGravity = true;
	}

	void Update ()
	{
		
	}

	void OnCollisionEnter(Collision col)
	{
	}
}
