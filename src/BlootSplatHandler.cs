/*
 * Two seconds after start, moves the object to the horizontal position of pos's hips bone at the
 * height of pos itself, then from 2.5 seconds scales it up to 240 over two seconds.
 */
using UnityEngine;

public class BlootSplatHandler : MonoBehaviour
{
    public GameObject pos;

	void Start ()
	{
        Invoke("SetPosition", 2);
        iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 240, "y", 240, "z", 240, "time", 2.0, "delay", 2.5, "easetype", "easeOutQuint"));
	}

    void SetPosition()
    {
        Vector3 position = new Vector3(pos.transform.FindChild("mixamorig:Hips").transform.position.x, pos.transform.position.y, pos.transform.FindChild("mixamorig:Hips").transform.position.z);
        gameObject.transform.position = position;
    }

	void Update ()
	{
		
	}
}
