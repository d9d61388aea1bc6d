/*
 * Controls the level's props and characters. Start publishes target counts to GameManager. When
 * the CharacterisDie message arrives, the listed objects get rigidbodies and are unparented so
 * they fall, and 0.15 s later each character is swapped for its ragdoll. SuffleApple moves apples
 * to slot points with iTween, forwards itself to otherSuffler objects, and resets the slot index
 * after 2 s.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	 public GameObject[] appletoDrop;
	

	public GameObject[] otherToDrop;
	
	public GameObject[] pointtoPlace;
	
	/// <summary>
	/// Next slot index into pointtoPlace. It advances once per moved apple and returns to 0 through
	/// ResetPlaceoneToZero.
	/// </summary>
	int placeone;
	
	public GameObject[] otherSuffler; 
	
	public GameObject[] fatyGuys;
	
	Vector3 velositydamage;
	
	public string deadbodyRootName = "Root";
	
	// Use this for initialization
	void Start () {

		// For example, 3 apples give appletohit 3 and noOfArrowToHit 5.
		GameManager.appletohit = appletoDrop.Length;
		
		GameManager.noOfArrowToHit = appletoDrop.Length + 2;
		
	}
	
	void CharacterisDie()
	{
		
		DropApple();
		
		
	}
	
	void CheckForAppleSuffle()
	{
		Invoke("SuffleApple", 0.25f);
	}
	
	void SuffleApple()
	{
		
		// A shuffle only runs when the first entry exists and is not tagged "Apple". For example,
		// with three entries where only the last two are apples, those two go to slots 0 and 1.
		if (appletoDrop[0] && appletoDrop[0].tag != "Apple")
		{
		
		
		
		for (int i = 0; i <appletoDrop.Length; i++)
		{
			// Requiring equal lengths keeps placeone inside pointtoPlace.
			if (appletoDrop[i] && appletoDrop[i].tag == "Apple" && pointtoPlace.Length == appletoDrop.Length)
			{

			print(appletoDrop[i].name);
			
					// Tweens to the slot over 0.8 s, after a 0.2 s delay, with spring easing.
					iTween.MoveTo(appletoDrop[i].gameObject, iTween.Hash("x",pointtoPlace[placeone].transform.position.x,"y",pointtoPlace[placeone].transform.position.y,"z",pointtoPlace[placeone].transform.position.z,"time",0.8,"delay",0.2,"easetype", "spring"));
			
			
			placeone++;
			
			print("Its To Place "+placeone);
			
			}
			
		}
		
		}
		
		
		for (int i = 0; i< otherSuffler.Length; i++)
		{
			
			if (otherSuffler[i])
			{
				otherSuffler[i].SendMessage("SuffleApple");
				}
		}
	
	Invoke("ResetPlaceoneToZero", 2f);
	}
	void ResetPlaceoneToZero()
	{
	
		placeone = 0;
	
	}
	
	void DropApple()
	{
		
		for (int i = 0; i < appletoDrop.Length; i++)
		{
			
			if (appletoDrop[i])
			{
				// The new Rigidbody puts the object under gravity, and clearing the parent lets it
				// fall free of whatever held it.
				appletoDrop[i].AddComponent<Rigidbody>();
				
				appletoDrop[i].transform.parent = null;
			
			}
		}

		for (int i = 0; i < otherToDrop.Length; i++)
		{
			
			if (otherToDrop[i])
			{
				otherToDrop[i].AddComponent<Rigidbody>();
				
				otherToDrop[i].transform.parent = null;
			
			}
		}
		
		Invoke("DropRagFatyGuy", 0.15f);
		
	}
	
	void DropRagFatyGuy()
	{
		
		for (int i = 0; i < fatyGuys.Length; i++)
		{
			
			if (fatyGuys[i])
			{
				string ragdollname = fatyGuys[i].GetComponent<FatyGuyStaticHolder>().ragdollname;
			
			
			GameObject ourObject = Instantiate(Resources.Load(ragdollname)) as GameObject;
			
					
					CopyTransformsRecurse(fatyGuys[i].transform, ourObject);
			
			ourObject.transform.position = fatyGuys[i].transform.position;
			
			
			ourObject.transform.localRotation = fatyGuys[i].transform.localRotation;
			
				Destroy(fatyGuys[i]);		
				
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Works like the copy in Hit_Detector but attaches no props.
	/// </summary>
	public void CopyTransformsRecurse(Transform src, GameObject dst) {
    dst.transform.position = src.position;
    dst.transform.rotation = src.rotation;
    if (dst.GetComponent<Rigidbody>() && src.GetComponent<Rigidbody>()) 
   {
        dst.GetComponent<Rigidbody>().velocity = src.GetComponent<Rigidbody>().velocity;
  	}
    
    	if (dst.name == deadbodyRootName && dst.GetComponent<Rigidbody>())
			{
				dst.GetComponent<Rigidbody>().AddForce(velositydamage,ForceMode.Impulse);
			}
		
  	  foreach (Transform child in dst.transform) {
 	       Transform curSrc = src.Find(child.name);
 	       if (curSrc) {
 	           CopyTransformsRecurse(curSrc, child.gameObject);
 	       }
 	   }

    }	
		
}
