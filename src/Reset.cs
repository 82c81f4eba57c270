using UnityEngine;

public class Reset : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// R must be held while E or A is pressed; E sets the "OL" preference to 0, A sets it to
		// 30.
		if(Input.GetKey(KeyCode.R)){
			if(Input.GetKeyDown(KeyCode.E)){
				PlayerPrefs.SetInt("OL", 0);
				audio.Play();}
			else if(Input.GetKeyDown(KeyCode.A)){
				PlayerPrefs.SetInt("OL", 30);
				audio.Play();}
		}
	}
}
