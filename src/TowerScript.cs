using UnityEngine;
using System.Linq;

public class TowerScript : MonoBehaviour {
	public GameObject[] targets;
	public GameObject CurrentTarget;
	public ParticleSystem Muzzle;
	public ParticleSystem Bullet;
	public Transform turretHead;
	public RaycastHit Hit;
	public bool Dron;
	
	public int Price = 100;
	public float AMaxD = 10.0f;
	public float AMinD = 1.0f;
	public int Damage = 10;
	public float Reloader = 2.5f;
	public float ReloadStatic = 2.5f;
	public float RotSpeed = 3.5f;
	public int MuzzleCount = 5;

	// Use this for initialization
	void Start () {
		// The prefab must have Stand/Gun; drone variants nest another Gun holding Muzzle and
		// Bullet.
		turretHead = transform.Find("Stand").Find("Gun");
		if(!Dron){
			Muzzle = turretHead.Find("Muzzle").particleSystem;}
		else{
			Muzzle = turretHead.FindChild("Gun").Find("Muzzle").particleSystem;}
		if(!Dron){
			Bullet = turretHead.Find("Bullet").particleSystem;}
		else{
			Bullet = turretHead.FindChild("Gun").Find("Bullet").particleSystem;}
		// Placing the turret charges its price once, when it starts.
		GameObject.Find("Main Camera").GetComponent<CameraS>().Money -= Price;
	}
	
	// Update is called once per frame
	void Update () {
		if(CurrentTarget != null){
			float Dist = Vector3.Distance(turretHead.position, CurrentTarget.transform.position);
			// A target closer than AMinD or beyond AMaxD is dropped and a new one is picked next
			// frame.
			if(AMinD < Dist && Dist < AMaxD){
			turretHead.rotation = Quaternion.Slerp(turretHead.rotation, Quaternion.LookRotation(CurrentTarget.transform.position - turretHead.position), RotSpeed * Time.deltaTime);
				if(Reloader > 0){
					Reloader -= Time.deltaTime;}
				// Clamping to zero lets the equality check below fire exactly once per reload.
				if(Reloader < 0){
					Reloader = 0;
				}
				if(Reloader == 0){
				Muzzle.Emit(MuzzleCount);
				Bullet.Emit(MuzzleCount);
				audio.Play();
				// Damage is applied directly on firing, without checking where the gun is aimed.
				CurrentTarget.GetComponent<Robot>().HP -= Damage;
				Reloader = ReloadStatic;
				}
			}else{
			CurrentTarget = null;
			}
		}
		else{
		CurrentTarget = SortTargets();
		}
	}
	public GameObject SortTargets()
	{
		float Distance = 0.0f;
		GameObject Target = null;
	
		var Monsters = GameObject.FindGameObjectsWithTag("Monster").ToList();

		foreach(var Monster in Monsters){
		    // Monsters closer than AMinD are skipped; a distance of zero marks that no monster has been
		    // chosen yet, so the first one beyond AMinD is always taken.
		    if(Vector3.Distance(Monster.transform.position, turretHead.position) > AMinD && (Vector3.Distance(Monster.transform.position, turretHead.position) < Distance || Distance == 0.0f)){
			Distance = Vector3.Distance(Monster.transform.position, turretHead.position);
			Target = Monster;
			}
		}
		
		// Only the nearest monster beyond AMinD is checked against range; if it is too far, there is no target.
		if(Distance > AMaxD){
			Target = null;
		}
		
		return Target;
	} 
}
