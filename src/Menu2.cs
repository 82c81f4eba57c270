/*
 * Runs the level-select screen. One object flagged IsLand holds CurLand and the Lands textures,
 * and every other element finds it by the name Land. Arrow buttons step CurLand within bounds and
 * swap its texture, and Play loads scene CurLand + 2 when that land is unlocked.
 */
using UnityEngine;

public class Menu2 : MonoBehaviour 
{

	public bool IsPlayButton;
	public bool IsBackButton;
	public bool IsLand;
	public Texture[] Lands;

	public bool IsMain;

	public bool IsForwardArrow;
	public bool IsBackwardArrow;

	public int CurLand;

	/// <summary>
	/// Cleared by Update when CurLand is past the unlock count saved in PlayerPrefs key OL.
	/// </summary>
	public bool Dostup = true;

	public AudioClip Fir;
	public AudioClip Sec;
	// Use this for initialization
	void Start () 
	{
	
		if (IsPlayButton)
			guiTexture.pixelInset = new Rect(Screen.width-235 , 0 , 225 , 75);
		else if (IsBackButton)
			guiTexture.pixelInset = new Rect(10 , 0 , 225 , 75);
		else if (IsMain)
		{
			GameObject.Find("Loading").guiTexture.pixelInset = new Rect ( Screen.width/2 - Screen.width/3/2,Screen.height/2 -Screen.height/6/2,Screen.width/3,Screen.height/6);
			GameObject.Find("Land").guiTexture.pixelInset = new Rect(Screen.width/2 - 378 , Screen.height/2 - 187, 756 , 375);
			GameObject.Find("Barrow").guiTexture.pixelInset = new Rect(Screen.width/2 - 64 - Screen.width/2.5f , Screen.height/2 - 34, 128 , 58);
			GameObject.Find("Farrow").guiTexture.pixelInset = new Rect(Screen.width/2 - 64 + Screen.width/2.5f , Screen.height/2 - 34, 128 , 58);

		}

	}
	void Update()
	{
		if (IsLand)
		{
			// With OL 1, lands 0 and 1 are playable and land 2 is dimmed; CameraS raises OL when a
			// level is won.
			if (CurLand > PlayerPrefs.GetInt("OL"))
			{
				Dostup = false;
			}
			else
			{
				Dostup = true;
			}
			if (Dostup == false)
				guiTexture.color = new Color(0,0,0,0.5f);
			else
				guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
	}
	void OnMouseEnter()
	{
		if (IsPlayButton || IsBackButton || IsForwardArrow || IsBackwardArrow)
		{
			guiTexture.color = new Color(0.7f,0.5f,0.7f,0.5f);
			// Arrow buttons play Fir on hover and Sec on click, swapping the same source's clip;
			// play and back buttons play whatever clip the source has.
			if (IsForwardArrow || IsBackwardArrow)
				audio.clip = Fir;
			audio.Play();
		}
	}
	
	void OnMouseExit()
	{
		if (IsPlayButton || IsBackButton || IsForwardArrow || IsBackwardArrow)
		{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);
		}
	}

	void OnMouseDown()
	{
		if (IsPlayButton || IsBackButton)
		{
			guiTexture.color = new Color(0.6f,0.7f,0.6f,0.5f);
		}

		if (IsPlayButton && GameObject.Find("Land").GetComponent<Menu2>().Dostup == true)
		{
			GameObject.Find("Loading").guiTexture.enabled = true;
			// Scene index is land index plus 2, so land 1 loads scene 3; the Loading image is
			// shown as the load starts.
			Application.LoadLevel(GameObject.Find("Land").GetComponent<Menu2>().CurLand+2);
				}
		if (IsBackButton)
			Application.LoadLevel(Application.loadedLevel-1);

		if (IsForwardArrow)
		{
			// Stops at the last texture so CurLand always indexes Lands; the backward arrow stops
			// at 0 the same way.
			if (GameObject.Find("Land").GetComponent<Menu2>().CurLand >= GameObject.Find("Land").GetComponent<Menu2>().Lands.Length-1)
				return;
			GameObject.Find("Land").GetComponent<Menu2>().CurLand++;
			GameObject.Find("Land").guiTexture.texture = GameObject.Find("Land").GetComponent<Menu2>().Lands[GameObject.Find("Land").GetComponent<Menu2>().CurLand];
			audio.clip = Sec;
			audio.Play();
		}
		if (IsBackwardArrow)
		{
			if (GameObject.Find("Land").GetComponent<Menu2>().CurLand <= 0)
				return;
			GameObject.Find("Land").GetComponent<Menu2>().CurLand--;
			GameObject.Find("Land").guiTexture.texture = GameObject.Find("Land").GetComponent<Menu2>().Lands[GameObject.Find("Land").GetComponent<Menu2>().CurLand];
			audio.clip = Sec;
			audio.Play();
		}
	}
}
