/*
 * Sizes its GUITexture relative to a 1280 by 800 layout and treats any touch inside it as a press.
 * While pressed, leftButtonVal climbs by 0.01 per frame up to 1 and the texture darkens. After
 * release, it falls by 0.05 per frame down to 0 and the default color returns.
 */
using UnityEngine;

public class ButtonMe : MonoBehaviour
{
	private Color defaultColor = new Color(0.5f,0.5f,0.5f,0.5f);
	private Color clickColor = new Color(0.15f,0.15f,0.15f,0.5f);

	public Vector2 size;
	private float buildTexPageWidth = 1280;
	private float buildTexPageHeight = 800;
	public float leftButtonVal;
	private int currentClick;

	private bool isPress;

	void Start ()
	{
		GuiTextureSizer(transform.GetComponent<GUITexture>(), size.x, size.y);
	}

	void Update ()
	{
		CheckPress();
	}

	void CheckPress()
	{
		for(int i = 0; i < Input.touchCount;i++)
		{			
			Rect newRect = transform.GetComponent<GUITexture>().GetScreenRect();
			
			// A touch counts while it is down; on the frame it lifts its phase is Ended.
			if(newRect.Contains(Input.GetTouch(i).position) && Input.GetTouch(i).phase != TouchPhase.Ended && Input.GetTouch(i).phase != TouchPhase.Canceled)
			{
				// Lerp from 0 to 1 only clamps its argument, so this is an increment capped at 1.
				leftButtonVal = Mathf.Lerp(0,1,(leftButtonVal+0.01f));
				currentClick = i;
				isPress = true;
				
				transform.GetComponent<GUITexture>().color = clickColor;
			}
			else
			{
				if(currentClick == i)
				{
					isPress = false;
				}
			}
		}
		
		if(!isPress && leftButtonVal > 0)
		{
			transform.GetComponent<GUITexture>().color = defaultColor;
			leftButtonVal = Mathf.Lerp(0,1,(leftButtonVal-0.05f));
		}		
	}
	
	void GuiTextureSizer (GUITexture guitextureName ,float textureWidth, float textureHeight)
	{
		// Example: a size.x of 320 on a 1920 pixel wide screen gives 1920 × 320 / 1280 = 480
		// pixels.
		guitextureName.pixelInset = new Rect(0,0,Screen.width*((textureWidth)/(buildTexPageWidth)),Screen.height*((textureHeight)/(buildTexPageHeight)));
	}	
}
