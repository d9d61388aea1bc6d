/*
 * Drives the archer each frame. Aim stores the mouse delta, and HandleBody turns it into a
 * smoothed, clamped yaw and pitch applied to spineObj on top of its rest rotation. While
 * GameManager.noOfArrowToHit is at least 1, HandleArcheryMachine reads the left mouse button to
 * draw and fire. The Animator integer Index carries the bow state: 1 on press, 2 on release, 0 on
 * cancel. Start must run first, since it captures the spine's rest rotation and creates the
 * hand-held dummy arrow.
 */
using UnityEngine;

public class ArcheryPlayer : MonoBehaviour
{
	Animator currentAnim;
	Quaternion originalRotation;
	Quaternion localCameraRotationTemp;
	Vector3 localCameraRotationOffset;
	public GameObject[] camParent;
	public GameObject[] cams;
	public AnimatorStateInfo stateInfo;
	bool ispress;
	public GameObject arrowInstPoint;
	int pressSecond;
	public GameObject arrowDummyinHand;
	GameObject loadBow;
	GameObject releaseArrow;
	Vector3 startpos;
	Vector3 currentpos;
	
	void Start ()
	{  
		// Replaces whatever sensitivity the inspector set with 0.8 each time the object starts.
		sensitivityX = 0.8f;
		sensitivityY = 0.8f;

		loadBow=GameObject.Find("LoadBow");
        releaseArrow= GameObject.Find("ReleaseBow");

        EnableBow();

        // The dummy arrow is parented two levels above arrowInstPoint and placed at its parent's
        // position, so it follows the bow rig.
        arrowDummyinHand = Instantiate(Resources.Load("arrowDummyinHand")) as GameObject;
        arrowDummyinHand.transform.parent = arrowInstPoint.transform.parent.transform.parent;
		arrowDummyinHand.transform.position = arrowInstPoint.transform.parent.transform.position;
        arrowDummyinHand.transform.localRotation = arrowInstPoint.transform.parent.transform.localRotation;

		currentAnim = GetComponent<Animator> ();
		ispress = false;
		// HandleBody multiplies its yaw and pitch onto this rest rotation, so the authored spine
		// pose is the zero point.
		originalRotation = spineObj.transform.localRotation;
		localCameraRotationTemp = spineObj.transform.localRotation;


	}


    void EnableBow()
    {
        // The name comes from the saved bow index, e.g. bow 3 looks up "bow3"; its mesh is shown
        // only if that object exists.
        if(GameObject.Find("bow"+GameData.GetPlayerBow()))
        GameObject.Find("bow" + GameData.GetPlayerBow()).GetComponent<MeshRenderer>().enabled=true;
    }
	
    void HandleArcheryMachine()
    {
        stateInfo = currentAnim.GetCurrentAnimatorStateInfo(0);
       
        if ((Input.GetMouseButtonDown(0))  && ispress == false)
        {
            if (Time.timeScale >= 0.1f)
            {
                arrowDummyinHand.SetActive(true);
                AudioSource.PlayClipAtPoint(Resources.Load("BowReady") as AudioClip, GameObject.FindWithTag("Cam1").transform.position);
             
                currentAnim.SetInteger("Index", 1);
                ispress = true;
            }
            
        }
		// A shot spawns only if the animator has reached BowInstant or BowInstant2; otherwise
		// nothing changes this frame and ispress stays set.
		if (Input.GetMouseButtonUp(0) && ispress && currentAnim.GetInteger("Index") != 2 && Time.timeScale >= 0.1f) {

                if (stateInfo.IsName("BowInstant") || stateInfo.IsName("BowInstant2"))
                {
                    arrowDummyinHand.SetActive(false);
               
             
                    currentAnim.SetInteger("Index", 2);
                    AudioSource.PlayClipAtPoint(Resources.Load("ArcherySpawn") as AudioClip, GameObject.FindWithTag("Cam1").transform.position);
              
                    var arrow = Instantiate(Resources.Load("Arrow"))as GameObject;
                    // AppleHandler's trigger compares the colliding object's name with "Arrow", so
                    // this name must match.
                    arrow.name = "Arrow";
              
                    arrow.transform.parent = arrowInstPoint.transform.parent.transform;
                    arrow.transform.rotation = arrowInstPoint.transform.rotation;
                    arrow.transform.position = arrowInstPoint.transform.position;
                    pressSecond = 0;
              
                    ispress = false;

                    Invoke("EnableDummyArrowAgain", 1.2f);

                }    

		} else if(Input.GetMouseButtonUp(0) && ispress) {
			// Reached when Index is already 2 or time is slowed below 0.1: the draw is cancelled
			// back to Index 0.
			currentAnim.SetInteger("Index", 0);
			arrowDummyinHand.SetActive (false);
			ispress = false;
		}
        
    }

    void EnableDummyArrowAgain()
    {
        arrowDummyinHand.SetActive(true);
    }
    void HandleAiming()
    {
		if (Input.GetMouseButton(0) && ispress) {
			
		}
    }
	void CheckLeft()
	{
		// Nudges aimingObj 0.001 units left per call while the cursor is more than 50 pixels left
		// of startpos.
		if (Input.mousePosition.x < (startpos.x)-50) {
			aimingObj.transform.position = new Vector3 (aimingObj.transform.position.x - 0.001f, aimingObj.transform.position.y,aimingObj.transform.position.z);
		}
	}
	void CheckRight()
	{
		if (Input.mousePosition.x > (startpos.x)+50) {
			aimingObj.transform.position = new Vector3 (aimingObj.transform.position.x + 0.001f, aimingObj.transform.position.y,aimingObj.transform.position.z);
		}
	}
	public GameObject aimingObj;
	
	void HandleBody()
	{
		
		// Eases stunY toward zero by a twentieth of its value per frame, e.g. 10 becomes 9.5.
		stunY += (0 - stunY) / 20f;

		if (Noise) {
			// The target is cos(time) times a random integer from -10 to 9, divided by 5 and
			// scaled by noiseX. The delta closes 1/100 of the gap each frame and reaches the
			// rotation only through breathHolderVal.
			noisedeltaX += ((Mathf.Cos (Time.time) * Random.Range (-10, 10) / 5f * noiseX) - noisedeltaX) / 100f;
			noisedeltaY += ((Mathf.Sin (Time.time) * Random.Range (-10, 10) / 5f * noiseY) - noisedeltaY) / 100f;
		} else {
			noisedeltaX=0;
			noisedeltaY=0;
		}


		rotationXtemp += mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX * breathHolderVal;
        rotationYtemp += mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY * breathHolderVal;


        // Because rotationXtemp is reset to rotationX at the end of each frame, yaw moves by one
        // delayMouse-th of this frame's input. Example: mouse X 1.5 × sensitivity 0.8 adds 1.2 to
        // the target, giving 0.4 degrees with delayMouse 3.
        rotationX += (rotationXtemp - rotationX) / delayMouse;
        rotationY += (rotationYtemp - rotationY) / delayMouse; 
       

       // A full turn either way resets both yaw and its target to zero.
       if(rotationX>=360){
                rotationX=0;
                rotationXtemp=0;
        }
        if(rotationX<=-360)
        {
            rotationX=0;
            rotationXtemp=0;
        }

        rotationX = ClampAngle(rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
			// Clamping the target as well stops input pushed past the pitch limits from building
			// up.
			rotationYtemp = ClampAngle (rotationYtemp, minimumY, maximumY);
			

		

		Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);

        spineObj.transform.localRotation = originalRotation * xQuaternion * yQuaternion;   //multiply all 3 of them by next one to allow euler rotation; 
        

        
        breathHolderVal += (breathHolderValtarget - breathHolderVal) / 100f;

		rotationXtemp = rotationX;
		rotationYtemp = rotationY;
		
		rotationDif = spineObj.transform.rotation.eulerAngles - lastRotation;
		positionDif = spineObj.transform.localPosition - lastPosition;
		lastRotation = spineObj.transform.rotation.eulerAngles;
		lastPosition = spineObj.transform.localPosition;

    }
	
    static float ClampAngle(float angle, float min, float max)
    {
        // Wraps once by 360 when outside ±360, then clamps. For example, -400 becomes -40 and
        // stays within -60..60, while 70 clamps to 60.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    
    
    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public Vector3 rotationDif;
    [HideInInspector]
    public Vector3 positionDif;

    Vector3 localCameraPositionTemp;

    Vector3 lastRotation;
    Vector3 lastPosition;

    float rotationX = 0F;
    float rotationY = 0F;

    float rotationXtemp = 0;
    float rotationYtemp = 0;

    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    [HideInInspector]
    public float sensitivityXMult = 1;
    [HideInInspector]
    public float sensitivityYMult = 1;

    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;

    public float delayMouse = 3;

    public float noiseX =0.1f;
    public float noiseY =0.1f;

    public GameObject spineObj;

    public bool Noise;

    Vector2 mouseDirection = new Vector2();

    float noisedeltaX;
    float noisedeltaY;

    float stunY;

    float breathHolderValtarget;

    float breathHolderVal;
    public void Aim(Vector2 direction)
    {
        mouseDirection = direction;
    }

    void Update()
    {
        // Mouse Y is negated before HandleBody applies it as pitch.
        Aim(new Vector2(CrossPlatformInput.GetAxis("Mouse X"), -CrossPlatformInput.GetAxis("Mouse Y")));

        // Shooting input stops once no arrows remain to hit, while aiming keeps running.
        if (GameManager.noOfArrowToHit >= 1) {
            HandleArcheryMachine ();
        }
        HandleAiming();
        HandleBody();
    }

    void FixedUpdate()
    {
      
    }
}
