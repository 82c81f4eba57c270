using UnityEngine;

/// <summary>
/// Destroys its object after TimeOut seconds of game time, so detached smoke, fire and one-shot
/// effects finish and then go.
/// </summary>
public class TimedObjectDestructor : MonoBehaviour {

	public float TimeOut = 3;

	// Update is called once per frame
	void Update () {
		TimeOut -= Time.deltaTime;
		if (TimeOut <= 0)
			Destroy(gameObject);
	}
}
