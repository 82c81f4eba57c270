/*
 * Each frame, checks every object tagged Monster and, when one is within 4 units, spawns
 * ExplodeParticle 2 units above the mine and destroys the mine.
 */
using UnityEngine;
using System.Linq;

public class MineScrpit : MonoBehaviour {
	public GameObject MainCamera;
	public GameObject ExplodeParticle;

	// Use this for initialization
	void Start () {
	MainCamera = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
	var Monsters = GameObject.FindGameObjectsWithTag("Monster").ToList();

		foreach(var Monster in Monsters){
		    if(Vector3.Distance(Monster.transform.position, transform.position) < 4){
			Instantiate(ExplodeParticle, transform.position + new Vector3(0, 2, 0), new Quaternion(-90, 0, 0, 90));
			Destroy(gameObject);
			// Stops after the first nearby monster, so one mine spawns only one explosion.
			break;
			}
		}
	}
}
