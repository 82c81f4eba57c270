/*
 * Tints its material red on hover while the main camera's CameraS is in build mode, and resets the
 * tint to white on exit.
 */
using UnityEngine;

public class BuiltPoint : MonoBehaviour {

	public CameraS Controller;
	// Use this for initialization
	void Start () {

		Controller = GameObject.Find("Main Camera").GetComponent<CameraS>();
	
	}
	
	void OnMouseEnter()
	{
		if (Controller.BuiltMode)
			renderer.material.SetColor("_TintColor",new Color(1,0,0,0.5f));
	}

	void OnMouseExit()
	{
		renderer.material.SetColor("_TintColor",new Color(1,1,1,1));
	}
}
