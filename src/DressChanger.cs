/*
 * Fills the first three slots of meshObj with child meshes, hides every renderer in the array,
 * then shows one chosen at random. The array must already hold at least three entries.
 */
using UnityEngine;

public class DressChanger : MonoBehaviour
{
	public GameObject[] meshObj;
	// Use this for initialization
	void Start ()
	{
		meshObj[0]= transform.FindChild("fatyGuy").gameObject;
		meshObj[1]= transform.FindChild("fatyGuy 1").gameObject;
		meshObj[2]= transform.FindChild("fatyGuy 2").gameObject;
		for(int i=0;i<meshObj.Length;i++)
		{
			meshObj[i].GetComponent<SkinnedMeshRenderer>().enabled = false;
		}
		
		
		meshObj[Random.Range(0,meshObj.Length)].GetComponent<SkinnedMeshRenderer>().enabled = true;
		Debug.Log("Its Change");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
