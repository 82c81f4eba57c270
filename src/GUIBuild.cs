/*
 * Drives one build-menu button whose Type and Type2 pick its action. With Type2 false a click
 * checks Money against the tower price and, if enough, puts CameraS into build mode with a
 * CurrentTower index for the next click to place. With Type2 true the purchase happens at once,
 * deducting Money and spawning Bomb prefabs at road waypoints taken from the Portal's SpawnScript.
 * Hover shows a description in the shared Price text, and too little money tints NMM red.
 */
using UnityEngine;

public class GUIBuild : MonoBehaviour {

	/// <summary>
	/// Type 4 is the machine-gun tower; tower Types 1 to 4 map to CurrentTower 3, 2, 1 and 0.
	/// </summary>
	public int Type = 1;
	// 1 - zap, 2 - shotgun, 3 - plasma;
	public bool Works;
	/// <summary>
	/// Latches so the disabled grey tint is applied only once.
	/// </summary>
	public bool Colored;
	/// <summary>
	/// Start does not look this up, so it must be assigned on the object.
	/// </summary>
	public CameraS Controller;

	public bool Type2;

	public Transform[] WayPoints;

	public GameObject Bomb;


	public GUIText Price;

	/// <summary>
	/// Set by the mine and drone purchases; once true the button stays dim and those purchases no
	/// longer run.
	/// </summary>
	public bool Used;

	public AudioClip ButtonOn;
	public AudioClip ButtonDown;
	public AudioSource Snd;


	// Use this for initialization
	void Start () 
	{
		if (Type2)
			WayPoints = GameObject.Find("Portal").GetComponent<SpawnScript>().WayPoints;

		Price = transform.parent.FindChild("Price").guiText;


		// Three levels up from the button is the camera holding CameraS, given the
		// ControlGUI/AllGUI hierarchy CameraS uses.
		Snd = transform.parent.parent.parent.FindChild("Snd").audio;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Works == false && Colored == false)
		{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.1f);
			Colored = true;
		}

		if (Used)
		{
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.3f);
		}
	}

	void OnMouseEnter()
	{
		if (Works && !Used)
		{
			guiTexture.color = new Color(0.7f,0.6f,0.6f,0.5f);
			Snd.audio.clip = ButtonOn;
			Snd.audio.Play();
		}

		if (Works)
		{

			if (Type == 1 && !Type2)
				Price.text = "Zap Tower \n Damage: Very high \n Shot distance: Far \n Price: 225 $";

			if (Type == 2 && !Type2)
				Price.text = "ShotGun Tower \n Damage: High \n Shot distance: Short \n Price: 175 $";

			if (Type == 3 && !Type2)
				Price.text = "Plasma Tower \n Damage: Average \n Shot distance: Far \n Price: 125 $";

			if (Type == 4 && !Type2)
				Price.text = "MachineGun Tower \n Damage: Very low \n Shot distance: Average \n Price: 100 $";

			if (Type == 1 && Type2)
				Price.text = "Bombardment \n Bombardament some of \n road points \n Damage: Ultra high \n Price: 400 $";

			if (Type == 2 && Type2 && !Used)
				Price.text = "Mine road \n Mine one point \n of road \n Damage: Ultra high \n Price: 250 $";
			else if (Type == 2 && Type2 && Used)
				Price.text = "Mine road \n Mine one point \n of road \n Damage: Ultra high \n Price: 250 $ \n ONLY ONE MINE MAY BE ON LEVEL";

			if (Type == 3 && Type2 && !Used)
				Price.text = "Create drone \n Create two drones at \n random points of road \n Damage: Low \n Price: 200 $";
			else if (Type == 3 && Type2 && Used)
				Price.text = "Create drone \n Create two drones at \n random points of road \n Damage: Low \n Price: 200 $ \n ONLY TWO DRONES MAY BE ON LEVEL";
		}
	}

	void OnMouseExit()
	{
		if (Works && !Used)
			guiTexture.color = new Color(0.5f,0.5f,0.5f,0.5f);

		if (Works)
			Price.text = string.Empty;
	}

	void OnMouseDown()
	{

		if (Works && !Used)
		{
			Snd.audio.clip = ButtonDown;
			if (Snd.audio.isPlaying == false && Snd.audio.clip == ButtonDown)
				Snd.audio.Play();
		}

		if (Works)
		{
			if (Type == 1 && !Type2)
			{
				// With too little money the click only tints NMM and returns before build mode
				// starts.
				if (Controller.Money < 225)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
					return;
				}
				Controller.BuiltMode = true;
				Controller.CurrentTower = 3;

			}
			else if (Type == 2 && !Type2)
			{


				if (Controller.Money < 175)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
					return;
				}
				Controller.BuiltMode = true;
				Controller.CurrentTower = 2;
			}
			else if (Type == 3 && !Type2)
			{


				if (Controller.Money < 125)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
					return;
				}
				Controller.BuiltMode = true;
				Controller.CurrentTower = 1;
			}
			else if (Type == 4)
			{

				if (Controller.Money < 100)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
					return;
				}
				Controller.BuiltMode = true;
				Controller.CurrentTower = 0;
			}

			if(Type2 == true && Type == 2 && !Used)
			{
				if (Controller.Money < 250)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
				}
				else
				{
					Controller.Money -= 250;
					Controller.BuiltMode = false;
					// Random.Range with ints excludes the upper bound, so the index stays inside a
					// non-empty array; the mine goes 2 units below the waypoint.
					int a = Random.Range(0,WayPoints.Length);
					Instantiate(Bomb,WayPoints[a].position + new Vector3(0,-2,0),new Quaternion(-90,0,0,90));
					Used = true;
				}
			}
			else if (Type2 == true && Type == 1)
			{

				// Bombardment has no Used check and can be bought repeatedly, dropping one Bomb 25
				// units above every waypoint.
				if (Controller.Money < 400)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
				}
				else
				{
					Controller.Money -= 400;
					Controller.BuiltMode = false;
					for (int i=0;i<WayPoints.Length;i++)
						Instantiate(Bomb,WayPoints[i].position + new Vector3(0,25,0),new Quaternion(-90,0,0,90));
				}
				
			}
			else if (Type2 == true && Type == 3 && !Used)
			{
				if (Controller.Money < 200)
				{
					transform.parent.FindChild("NMM").guiTexture.color = new Color(1,0,0,0.5f);
				}
				else
				{
					Controller.Money -= 200;
					Controller.BuiltMode = false;
					int a = Random.Range(0,WayPoints.Length);
					Instantiate(Bomb,WayPoints[a].position + new Vector3(0,6,0),new Quaternion(90,0,0,90));
					int b = Random.Range(0,WayPoints.Length);

					// Keeps the two drones on different waypoints: a repeat of a shifts to the
					// next index, or the previous one when a is last; with five waypoints and a =
					// b = 4, the second drone uses index 3.
					if (b == a)
					{
						if (b < WayPoints.Length - 1)
							Instantiate(Bomb,WayPoints[b+1].position + new Vector3(0,6,0),new Quaternion(90,0,0,90));
						else if (b >= WayPoints.Length - 1)
							Instantiate(Bomb,WayPoints[b-1].position + new Vector3(0,6,0),new Quaternion(90,0,0,90));
					}
					else
						Instantiate(Bomb,WayPoints[b].position + new Vector3(0,6,0),new Quaternion(90,0,0,90));
					Used = true;
				}
			}
		}
	}
}
