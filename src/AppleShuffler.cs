/*
 * Moves objects tagged Apple in appletoDrop to the heights of successive pointtoPlace entries
 * using an iTween spring. This happens only when the first entry exists and isn't tagged Apple,
 * and only when both arrays have equal length. placeone counts the placements and resets to zero
 * two seconds later.
 */
using UnityEngine;
 
 
 public class AppleShuffler:MonoBehaviour{
	public GameObject[] appletoDrop;
	public GameObject[] pointtoPlace;
	
	int placeone;
	
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void SuffleApple(){
		
		if(appletoDrop[0]){
		if(appletoDrop[0].tag!="Apple"){
			for(int i=0;i<appletoDrop.Length;i++){
				if(appletoDrop[i]){
				if(appletoDrop[i].tag=="Apple"){
					
					if(pointtoPlace.Length==appletoDrop.Length){
						if(placeone<pointtoPlace.Length){
							
							Debug.Log(appletoDrop[i].name);
							iTween.MoveTo(appletoDrop[i].gameObject,iTween.Hash("y",pointtoPlace[placeone].transform.position.y,"time",0.8f,"delay",0.2f,"easetype","spring"));
							placeone++;
							Debug.Log("Its To Place "+placeone);
						}	
					}
				}
			}
			}
			
		}
		}
		
		Invoke("ResetPlaceoneToZero",2);
		
	}
	
	void ResetPlaceoneToZero(){
		placeone=0;
	}
	
	 
 } 
