/*
 * Holds an archeryObj reference for the Inspector; Start and Update do nothing.
 */
using UnityEngine;

public class CamHandler : MonoBehaviour
{

		public GameObject archeryObj;

		void Start ()
		{
				
		}

		void Update ()
		{
				
		}
}
