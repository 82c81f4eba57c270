/*
 * Drives one enemy robot: non-boss robots walk along their waypoints to a portal end, and every
 * robot shows damage effects as HP falls. HP is lowered from outside, for example by TowerScript,
 * and by entering Explosion-tagged triggers. Escapes and kills are reported to the CameraS
 * component on the Main Camera. Before the robot is destroyed, its particle children are detached
 * and stopped so they are not removed along with it.
 */
using UnityEngine;

public class Robot : MonoBehaviour {
	public GameObject DestroyParticle;
	public GameObject TeleportParticle;
	private GameObject SmokeParticle;
	public Transform[] WayPoints;
	public Transform PortalEnd;
	private int CurWayPoint;
	private CameraS Controller;
	public bool Boss;
	
	public int Speed = 4;
	public int HP = 40;
	/// <summary>
	/// Replaced in Start by the inspector HP, so the smoke and fire thresholds scale with each
	/// robot's own starting health.
	/// </summary>
	private int StartHP = 40;
	public int Award = 100;
	
	// Use this for initialization
	void Start () {
		Controller = GameObject.Find("Main Camera").GetComponent<CameraS>();
		StartHP = HP;
		SmokeParticle = transform.FindChild("Smoke").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Boss){
			// Moves Speed/64 units per frame along local up, for example 0.0625 at Speed 4, so the
			// speed depends on the frame rate.
			transform.position += transform.up / 64 * Speed;
		   // Reaching a waypoint adopts that waypoint's rotation, so each waypoint must face
		   // toward the next one; past the last one the robot keeps that heading to the portal end.
		   if(CurWayPoint < WayPoints.Length && Vector3.Distance(transform.position, WayPoints[CurWayPoint].position) < 0.5f){
			CurWayPoint++;
			transform.rotation = WayPoints[CurWayPoint-1].rotation;}
		   // Within 1.5 units of the portal end the robot escapes instead of dying, adding to
		   // MaxEscaped rather than paying Award.
		   if(Vector3.Distance(transform.position, PortalEnd.position) < 1.5f){
			Instantiate(TeleportParticle, transform.position, new Quaternion(-90, 0, 0, 90));
			SmokeParticle.AddComponent<TimedObjectDestructor>();
			SmokeParticle.GetComponent<ParticleSystem>().Stop();
			SmokeParticle.transform.parent = null;
			Controller.MaxEscaped ++;
			Destroy(gameObject);
		}}
		// Smoke begins below half of the starting HP, for example below 20 of 40.
		if(HP < StartHP/2 && !SmokeParticle.GetComponent<ParticleSystem>().isPlaying){
			SmokeParticle.GetComponent<ParticleSystem>().Play();
		}
		if(Boss){
		   // The first threshold uses floating division and the second integer division: with
		   // StartHP 40, Fire starts below 26.67 and Fire2 below 13.
		   if(HP < StartHP/1.5 && !transform.FindChild("Fire").GetComponent<ParticleSystem>().isPlaying){
				transform.FindChild("Fire").GetComponent<ParticleSystem>().Play();
			}
		   if(HP < StartHP/3 && !transform.FindChild("Fire2").GetComponent<ParticleSystem>().isPlaying){
				transform.FindChild("Fire2").GetComponent<ParticleSystem>().Play();
			}
		}
		
		if(HP <= 0){
			Instantiate(DestroyParticle, transform.position, new  Quaternion(-90, 0, 0, 90));
			Controller.Money += Award;
			Controller.RTDH ++;
			if(Boss){
				// For a boss, RTDH is set from RTD instead of only being incremented.
				Controller.RTDH = Controller.RTD + 1;
			}
			SmokeParticle.AddComponent<TimedObjectDestructor>();
			SmokeParticle.GetComponent<ParticleSystem>().Stop();
			SmokeParticle.transform.parent = null;
			
			if(Boss){
				transform.FindChild("Fire").GetComponent<ParticleSystem>().Stop();
				transform.FindChild("Fire").gameObject.AddComponent<TimedObjectDestructor>();
				transform.FindChild("Fire").transform.parent = null;
				transform.FindChild("Fire2").GetComponent<ParticleSystem>().Stop();
				transform.FindChild("Fire2").gameObject.AddComponent<TimedObjectDestructor>();
				transform.FindChild("Fire2").transform.parent = null;
			}
			
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter(Collider other){
		if(other.tag == "Explosion"){
			// A single explosion removes 100 HP, more than the default 40.
			HP -= 100;
		}
	}
}
