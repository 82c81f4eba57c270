using UnityEngine;

/// <summary>
/// Moves a drone forward each frame while both flags are set; speed is frame-rate dependent.
/// </summary>
public class CutScenes : MonoBehaviour {

	public int Speed = 2;
	public bool IsMoving;
	public bool IsDron;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if (IsMoving && IsDron)
			transform.position += transform.forward/64 * Speed;
	}
}
