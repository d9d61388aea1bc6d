/*
 * Replaces a character with a ragdoll when an object named "Arrow" enters this trigger.
 * OnTriggerEnter marks the owner dead through its FatyGuyStaticHolder, spawns the ragdoll, an
 * arrow prop and blood props, and then calls CopyTransformsRecurse. That call copies the live pose
 * onto the ragdoll, pushes its root with the arrow's velocity and parents the props to the
 * matching bone. Afterwards the component messages the GameManager object and destroys the
 * original character.
 */
using UnityEngine;

public class Hit_Detector : MonoBehaviour {
	
	GameObject GameM;
	
	public GameObject  parentObj;
	public string deadbodyRootName = "Root";
	
	
	GameObject arrowDummy;
	GameObject bloodDamagePng;
	Vector3 bloodPos;
	int count;
	
	/// <summary>
	/// Holds the arrow's velocity at impact. It is read before the arrow is destroyed so
	/// CopyTransformsRecurse can later apply it as an impulse.
	/// </summary>
	Vector3 velositydamage;
	
	void Start () {
		
		GameM = GameObject.Find("GameManager");
		
	}
	
	void Update () {
		
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		
		// count stops this detector from firing twice. isDie stops any other detector that shares
		// the same parentObj from running the sequence again.
		if (col.gameObject.name == "Arrow" && count == 0 && !parentObj.GetComponent<FatyGuyStaticHolder>().isDie)
		{
			
			
			AudioSource.PlayClipAtPoint(Resources.Load("Killed") as AudioClip, GameObject.FindWithTag("Cam1").transform.position);
			
			bloodPos = col.gameObject.transform.position;
			velositydamage = col.GetComponent<Rigidbody>().velocity;
			
			parentObj.GetComponent<FatyGuyStaticHolder>().isDie = true;
			
			
			string ragdollname = parentObj.GetComponent<FatyGuyStaticHolder>().ragdollname;
			
			Debug.Log("This is the Name "+ragdollname);
			
			GameObject ourObject = Instantiate(Resources.Load(ragdollname)) as GameObject;
			
			
			 // The props must exist before CopyTransformsRecurse runs, because it parents them to
			 // a bone of the ragdoll.
			 arrowDummy = Instantiate(Resources.Load("ArrowDummy")) as GameObject;
			
			
			bloodDamagePng = Instantiate(Resources.Load("BloodDamage")) as GameObject;
			
			bloodDamagePng.transform.position = col.transform.position;
			
			GameObject bloodSplat = Instantiate(Resources.Load("BloodSplat")) as GameObject;
			
			arrowDummy.transform.position = col.gameObject.transform.position;
			arrowDummy.transform.localRotation = col.gameObject.transform.localRotation;
			
			// The arrow's position and rotation have already been copied to arrowDummy, so the
			// real arrow can go.
			Destroy(col.gameObject);
			
			CopyTransformsRecurse(parentObj.transform, ourObject);
			
			ourObject.transform.position = parentObj.transform.position;
			
			
			ourObject.transform.localRotation = parentObj.transform.localRotation;
			
			bloodSplat.GetComponent<BlootSplatHandler>().pos = ourObject;
			
			
			GameManager.diefatyGuy = ourObject.transform.FindChild("TargetToLook").gameObject;
			
			GameM.SendMessage("ActiveArcheryPlayerCam");
			GameM.SendMessage("SayCharacterisDie");
			
			GameM.SendMessage("LevelFailedByTime");
			
			Destroy(parentObj);
			
			count++;
			
			
		}
		
				}	
	
	/// <summary>
	/// Walks dst's hierarchy and looks up each child by name among src's direct children. It copies
	/// world position, rotation and, where both sides have a Rigidbody, the velocity. A child with
	/// no same-named source is skipped together with its subtree.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst) {
    dst.transform.position = src.position;
    dst.transform.rotation = src.rotation;
    if (dst.GetComponent<Rigidbody>() && src.GetComponent<Rigidbody>()) 
   {
        dst.GetComponent<Rigidbody>().velocity = src.GetComponent<Rigidbody>().velocity;
  	}
    
    	// Only the bone named deadbodyRootName gets the impulse, so the whole ragdoll is knocked
    	// along the arrow's flight.
    	if (dst.name == deadbodyRootName && dst.GetComponent<Rigidbody>())
			{
				dst.GetComponent<Rigidbody>().AddForce(velositydamage,ForceMode.Impulse);
			}
		
	    foreach (Transform child in dst.transform) {
	        Transform curSrc = src.Find(child.name);
	        if (curSrc) {
	            CopyTransformsRecurse(curSrc, child.gameObject);
	            // The bone whose name equals this detector's own object name receives the props,
	            // so the arrow and blood follow the body part that was hit.
	            if (child.name == transform.name) {
	                arrowDummy.transform.parent = child.transform;
	                bloodDamagePng.transform.parent = child.transform;
	            }
	        }
	    }
    }
}
