/*
 * Lays out main-menu pieces by which flag is set and handles clicks: the NG button loads the next
 * scene and the E button quits.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public bool IsLogo;

	public bool IsButtonNG;
	public bool IsButtonE;

	public bool IsNW;
	// Use this for initialization
	void Start () {
	
		// Both buttons are 225x75 and centred horizontally, the E button 75 pixels below NG.
		if (IsLogo)
			guiTexture.pixelInset = new Rect(Screen.width/2-271 , Screen.height-360 , 542 , 340);
		else if (IsButtonNG)
			guiTexture.pixelInset = new Rect(Screen.width/2-112 , Screen.height/2 - 150 , 225 , 75);
		else if (IsButtonE)
			guiTexture.pixelInset = new Rect(Screen.width/2-112 , Screen.height/2 - 225 , 225 , 75);
		else if (IsNW)
			guiTexture.pixelInset = new Rect(20,20,250,75);
	
	}

	void OnMouseEnter()
	{
		// The logo and NW images get no hover tint or sound; only the buttons do.
		if (IsLogo == false && IsNW == false)
		{
			guiTexture.color = new Color(0.7f,0.5f,0.7f,0.5f);
			audio.Play();
		}
	}

	void OnMouseExit()
	{
		if (IsLogo == false && IsNW == false)
		{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
	}

	void OnMouseDown()
	{
		if (IsLogo == false && IsNW == false)
		{
			guiTexture.color = new Color(0.6f,0.7f,0.6f,0.5f);
		}

		if (IsButtonNG)
			Application.LoadLevel(Application.loadedLevel+1);
		else if (IsButtonE)
			Application.Quit();
	}
}
