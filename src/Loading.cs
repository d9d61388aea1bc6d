/*
 * Loading screen: it scales a GUITexture against a 1280×800 reference layout and loads the
 * "InGame" scene after 5 seconds.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public GUITexture loadingTexture;
	
	float buildTexPageWidth = 1280; 
float buildTexPageHeight = 800;

	// Use this for initialization
	void Start () {

		GuiTextureSizer(loadingTexture,  553f ,99f);
			
		
		Invoke("LoadInGame",5.0f);

	}
	
	void LoadInGame() {
		
		Application.LoadLevel("InGame");
		
	}
	
	void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
{
	// For example, on a 1920×1080 screen, 553×99 becomes about 829.5×133.65 pixels.
	guitextureName.pixelInset = new Rect (0,0, Screen.width * (textureWidth/buildTexPageWidth),  Screen.height *  (textureHeight/buildTexPageHeight));
	} 
	
	// Update is called once per frame
	void Update () {
	
	}
}
