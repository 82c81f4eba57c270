using UnityEngine;

/// <summary>
/// Full-screen black overlay that fades in once Enable is set; callers poll its alpha to know when
/// to load the next scene.
/// </summary>
public class Blinder : MonoBehaviour {

	public bool Enable;

	// Use this for initialization
	void Start () {
	guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Enable) 
		{
			// Alpha rises by 0.01 per frame, so reaching 0.9 takes about 90 frames; it keeps
			// rising past 1 while enabled.
			guiTexture.color = new Color(0,0,0,guiTexture.color.a + 0.01f);
		}
	}
}
