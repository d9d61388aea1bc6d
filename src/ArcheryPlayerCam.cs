/*
 * Once GameManager.diefatyGuy is set, the camera detaches from its parent, retargets onto that
 * object in slow motion and keeps looking at the object's parent. Time scale drops to 0.15 on
 * detach, then rises by 0.001 each frame until it reaches 1.
 */
using UnityEngine;

public class ArcheryPlayerCam : MonoBehaviour
{

	public Transform target;
	public static float distance = 0.5f;
	public static float height;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public static int farStyleNo;
	public GameObject target1;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GameManager.diefatyGuy)
		return;

		// Detaching clears the parent, so the retarget and slowdown happen only once.
		if (transform.parent!=null)
					{
						transform.parent = null;
						target = GameManager.diefatyGuy.transform;
						Time.timeScale = 0.15f;
					}
				
				if (Time.timeScale < 1)
					Time.timeScale += 0.001f;
		
				// Each frame closes a fraction of the gap (deltaTime times 1.2), so the camera
				// eases toward the target instead of snapping onto it.
				transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 1.2f);
				
				float wantedRotationAngle = target.eulerAngles.y;
				float wantedHeight = target.position.y + height;
		
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
		
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				// Convert the angle into a rotation
				Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
				
				// The camera aims at the target's parent, not the target itself, so the target
				// needs a parent here.
				transform.LookAt(target.parent.gameObject.transform);
		
			
		
	}
	void ResetTime()
	{
	}

	void LoadMenu()
	{
		target = target1.transform;
	}
}
