/*
 * Spawns an explosion once its trigger touches the collider named Terrain, then counts frames and
 * destroys itself after 1001 updates.
 */
using UnityEngine;

public class BombScript : MonoBehaviour {

	public GameObject ExplosionPart;

	private bool Landed;

	private int Timer;

	// Update is called once per frame
	void Update () {
	
		if (Landed)
			Timer++;

		if (Timer > 1000)
			Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Terrain")
		{
			Landed = true;
			Instantiate(ExplosionPart,transform.position,new Quaternion(-90,0,0,90));
		}

	}
}
