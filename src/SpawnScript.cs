/*
 * Spawns waves of WaveMob robots here and passes each one this spawner's waypoints and portal end.
 * Start adds Waves*WaveCount to CameraS.RTD. Once WaveWait passes WaveReload seconds, robots
 * appear one per Reload cycle until WaveCount have spawned; then Waves drops by one and the wait
 * starts again.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour {

	public GameObject WaveMob;
	public GameObject TeleportParticle;
	public Transform[] WayPoints;
	public Transform PortalEnd;
	public float Reload;
	
	public int Waves = 3;
	public int WaveReload = 10;
	public int WaveCount = 5;
	public float ReloadStatic = 5;
	
	public float WaveWait;
	public int Spawned;
	public bool SecPortal;
	public bool Endless;
	
	void Start () {
		if(!SecPortal){
		PortalEnd = GameObject.Find("PortalEnd").transform;}
		else{
		PortalEnd = GameObject.Find("Portal2End").transform;
		}
		GameObject.Find("Main Camera").GetComponent<CameraS>().RTD += Waves*WaveCount;
	}
	
	// Update is called once per frame
	void Update () {
	if(Reload > 0){
			// Counts down 0.1 per frame rather than per second, so ReloadStatic 5 means about 50
			// frames between spawns.
			Reload -= 0.1f;
		}
		if(WaveWait < WaveReload){
			WaveWait += Time.deltaTime;}
		else if(WaveWait > WaveReload && Waves > 0){
		if(Reload < 0.1 && Spawned < WaveCount){
			GameObject go = Instantiate(WaveMob, transform.position, WaveMob.transform.rotation) as GameObject;
			Instantiate(TeleportParticle, transform.position, new  Quaternion(-90, 0, 0, 90));
			go.GetComponent<Robot>().WayPoints = WayPoints;
			go.GetComponent<Robot>().PortalEnd = PortalEnd;
			
			Reload = ReloadStatic;
			Spawned ++;}
		else if(Spawned >= WaveCount){
			Waves --;
			Spawned = 0;
			WaveWait = 0;
		}
		}
	}
}
