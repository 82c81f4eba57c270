/*
 * Fades a GUI texture by 0.01 alpha per frame to zero, while red sinks to 0.5 and green and blue
 * stay zero.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class NMM : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (guiTexture.color.a > 0) {
						guiTexture.color = new Color (guiTexture.color.r, 0, 0, guiTexture.color.a - 0.01f);
				}
		if (guiTexture.color.r > 0.5f) {
						guiTexture.color = new Color (guiTexture.color.r - 0.01f, 0, 0, guiTexture.color.a);
				}
	}
}
