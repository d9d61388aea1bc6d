using UnityEngine;

public class FatyGuyStaticHolder : MonoBehaviour {

	public bool isDie;
	GameObject [] meshObj = new GameObject[3];
	public string ragdollname = string.Empty;

	// Use this for initialization
	void Start () {

		meshObj[0] = transform.FindChild("fatyGuy").gameObject;
		meshObj[1] = transform.FindChild("fatyGuy 1").gameObject;
		meshObj[2] = transform.FindChild("fatyGuy 2").gameObject;

		for (int i = 0; i < meshObj.Length; i++) {
			meshObj[i].GetComponent<SkinnedMeshRenderer>().enabled=false;
		}

		// Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2.
		int randomCount = Random.Range (0, meshObj.Length);
		meshObj [randomCount].GetComponent<SkinnedMeshRenderer>().enabled=true;
		Debug.Log ("Its Change");
		SetCurrentRagdollName (randomCount);
	}
	
	void SetCurrentRagdollName(int val){
		// Index 1 gives "FatyGuyRadDoll1".
		ragdollname = "FatyGuyRadDoll" + val;
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
