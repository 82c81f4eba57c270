using UnityEngine;

public class Shield : MonoBehaviour {
private bool Step;
private float TilingNow = 1.1f;
private float MovingVVerh = 1;

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,1,0);
		// The offset ping-pongs between 1.1 and 5.5, moving 0.003 per frame.
		if(TilingNow >= 5.5f){
			MovingVVerh = 0;}
		else if(TilingNow <= 1.1f){
			MovingVVerh = 1;
		}
		if(MovingVVerh == 1){
			TilingNow += 0.003f;}
		else{TilingNow -= 0.003f;}
		renderer.material.SetTextureOffset("_MainTex", new Vector2(TilingNow, TilingNow));
	}
}
