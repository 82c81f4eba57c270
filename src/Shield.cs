/*
 * Spins the object one degree around Y each frame and moves its main texture offset back and forth
 * between 1.1 and 5.5 by 0.003 per frame.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
private bool Step;
private float OffsetNow = 1.1f;
private float MovingUp = 1;

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,1,0);
		if(OffsetNow >= 5.5f){
			MovingUp = 0;}
		else if(OffsetNow <= 1.1f){
			MovingUp = 1;
		}
		if(MovingUp == 1){
			OffsetNow += 0.003f;}
		else{OffsetNow -= 0.003f;}
		renderer.material.SetTextureOffset("_MainTex", new Vector2(OffsetNow, OffsetNow));
	}
}
