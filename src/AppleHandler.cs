using UnityEngine;

public class AppleHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// Matches by name; ArcheryPlayer names every spawned arrow "Arrow".
		if(col.gameObject.name=="Arrow")
		{
			Debug.Log("Its Hits");
		}
	}
}
