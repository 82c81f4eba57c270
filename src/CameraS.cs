/*
 * Runs a level. Start sizes the build-menu buttons and counters from the screen size, marks which
 * buttons work, and hides the ControlGUI panel. Update then checks for win or failure, toggles the
 * menu with Q, and places turrets. GUIBuild spends Money and sets BuiltMode and CurrentTower,
 * which the raycast at the end of Update consumes. On win or failure a Blinder child fades in, and
 * at alpha 0.9 the next level loads or the current one reloads.
 */
using UnityEngine;

public class CameraS : MonoBehaviour {

	public GameObject[] Turrets;

	/// <summary>
	/// EnabledTurrets needs at least four entries and EnabledDifferent at least three, since Start
	/// reads those indices.
	/// </summary>
	public bool[] EnabledTurrets;
	public bool[] EnabledDifferent;


	public int Money = 1000;
	public GameObject[] Buildpoints;

	/// <summary>
	/// Failure is set once MaxEscaped exceeds MaxEscapedConst, so with the default 5 the sixth
	/// escape loses the level.
	/// </summary>
	public int MaxEscaped;
	public int MaxEscapedConst = 5;

	public bool BuiltMenuOpen;

	public int CurrentTower;
	public bool BuiltMode;

	public bool Failure;
	public bool Win;

	public GUIText MoneyT;
	public GUIText Price;
	public GUIText RE;
	public GUIText RTDT;

	/// <summary>
	/// Win needs RTDH to reach RTD minus MaxEscapedConst; with RTD 20 and the default 5, 15 robots
	/// must be destroyed.
	/// </summary>
	public int RTDH;
	public int RTD;

	public bool Offed;
	// Use this for initialization
	void Start () 
	{

		// The turret buttons stack on the right edge, each a cell of width/14 by height/13 in
		// integer division; at 700x650 a cell is 50x50, with Turret1 at y 450 and Turret4 at y
		// 600.
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret1").guiTexture.pixelInset = new Rect ( Screen.width - Screen.width/14,Screen.height - Screen.height/13 * 4,Screen.width/14,Screen.height/13 );
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret2").guiTexture.pixelInset = new Rect ( Screen.width - Screen.width/14,Screen.height - Screen.height/13 * 3,Screen.width/14,Screen.height/13 );
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret3").guiTexture.pixelInset = new Rect ( Screen.width - Screen.width/14,Screen.height - Screen.height/13 * 2 ,Screen.width/14,Screen.height/13 );
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret4").guiTexture.pixelInset = new Rect ( Screen.width - Screen.width/14,Screen.height - Screen.height/13,Screen.width/14,Screen.height/13 );

		// GUIBuild.Works decides whether each button reacts to the mouse; disabled buttons grey
		// themselves in their own Update.
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret1").gameObject.GetComponent<GUIBuild>().Works = EnabledTurrets[0];
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret2").gameObject.GetComponent<GUIBuild>().Works = EnabledTurrets[1];
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret3").gameObject.GetComponent<GUIBuild>().Works = EnabledTurrets[2];
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Turret4").gameObject.GetComponent<GUIBuild>().Works = EnabledTurrets[3];

		// The special-action buttons use the same cell size on the left edge, with Bombs highest,
		// then Mine, then Drons.
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Bombs").guiTexture.pixelInset = new Rect ( 0,Screen.height - Screen.height/13 * 3,Screen.width/14,Screen.height/13 );

		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Bombs").gameObject.GetComponent<GUIBuild>().Works = EnabledDifferent[0];

		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Mine").guiTexture.pixelInset = new Rect ( 0,Screen.height - Screen.height/13 * 4,Screen.width/14,Screen.height/13 );
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Mine").gameObject.GetComponent<GUIBuild>().Works = EnabledDifferent[1];
		
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Drons").guiTexture.pixelInset = new Rect ( 0,Screen.height - Screen.height/13 * 5,Screen.width/14,Screen.height/13 );
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Drons").gameObject.GetComponent<GUIBuild>().Works = EnabledDifferent[2];

		// NMM is centred horizontally near the top, a quarter of the width wide; GUIBuild tints it
		// red when Money is too low.
		transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("NMM").guiTexture.pixelInset = new Rect(Screen.width/2 - Screen.width/4/2, Screen.height/2 + Screen.height/2.5f,Screen.width/4,Screen.height/15);
		
		RE = transform.FindChild("RE").guiText;
		RTDT = transform.FindChild("RTD").guiText;

		RTDT.pixelOffset = new Vector2(5,Screen.height - 55);
		RE.pixelOffset = new Vector2(5,Screen.height - 35);

		RE.text = "ROBOTS ESCAPED: "+MaxEscaped+"/"+MaxEscapedConst;
		RTDT.text = "ROBOTS DESTROYED: "+RTDH+"/"+(RTD - MaxEscapedConst);
		MoneyT = transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Money").guiText;
		Price = transform.FindChild("ControlGUI").FindChild("AllGUI").FindChild("Price").guiText;
		MoneyT.pixelOffset = new Vector2(5,Screen.height - 15);

		transform.FindChild("ControlGUI").gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Each flag is set only while the other is false and neither is cleared here, so whichever
		// comes first holds until a scene loads.
		if (MaxEscaped > MaxEscapedConst && !Win)
			Failure = true;

		if (RTDH >= (RTD - MaxEscapedConst) && !Failure)
			Win = true;


		if (Win)
		{
			// OL in PlayerPrefs counts unlocked lands, and scene index minus 2 is the land index
			// Menu2 loads; winning scene 2 with OL 0 gives 0 > -1 and raises OL to 1, after which
			// the test fails, so it increments once.
			if (Application.loadedLevel - 2 > PlayerPrefs.GetInt("OL")-1)
			{
				PlayerPrefs.SetInt("OL",PlayerPrefs.GetInt("OL")+1);
				print("win");
			}

			transform.FindChild("Loading").guiTexture.enabled = true;
			transform.FindChild("Loading").guiTexture.pixelInset = new Rect ( Screen.width/2 - Screen.width/3/2,Screen.height/2 -Screen.height/6/2,Screen.width/3,Screen.height/6);
			transform.FindChild("Win").guiTexture.enabled = true;
			transform.FindChild("Win").guiTexture.pixelInset = new Rect(Screen.width/2 - Screen.width/1.5f/2,Screen.height - Screen.height/2.5f/2,Screen.width/1.5f,Screen.height/8);
			transform.FindChild("Blinder").GetComponent<Blinder>().Enable = true;

			BuiltMenuOpen = false;

			RE.enabled = false;
			RTDT.enabled = false;

			transform.FindChild("ControlGUI").gameObject.SetActiveRecursively(false);
		
			// Blinder adds 0.01 alpha per frame, so from zero alpha the next level loads after
			// about 90 frames.
			if (transform.FindChild("Blinder").guiTexture.color.a >= 0.9f)
				Application.LoadLevel(Application.loadedLevel+1);
		}

		if (Failure)
		{
			
			transform.FindChild("Loading").guiTexture.enabled = true;
			transform.FindChild("Loading").guiTexture.pixelInset = new Rect ( Screen.width/2 - Screen.width/3/2,Screen.height/2 -Screen.height/6/2,Screen.width/3,Screen.height/6);
			transform.FindChild("Failure").guiTexture.enabled = true;
			transform.FindChild("Failure").guiTexture.pixelInset = new Rect(Screen.width/2 - Screen.width/1.5f/2,Screen.height - Screen.height/2.5f/2,Screen.width/1.5f,Screen.height/8);
			transform.FindChild("Blinder").GetComponent<Blinder>().Enable = true;
			
			BuiltMenuOpen = false;

			RE.enabled = false;
			RTDT.enabled = false;

			transform.FindChild("ControlGUI").gameObject.SetActiveRecursively(false);
		
			if (transform.FindChild("Blinder").guiTexture.color.a >= 0.9f)
				Application.LoadLevel(Application.loadedLevel);
		}
		
		RE.text = "ROBOTS ESCAPED: "+MaxEscaped+"/"+MaxEscapedConst;
		RTDT.text = "ROBOTS DESTROYED: "+RTDH+"/"+(RTD - MaxEscapedConst);
		// Escape returns to scene 0 at any time, even during the fade.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
		// Q is ignored after the level ends or when Offed is set; toggling also cancels a pending
		// placement by clearing BuiltMode.
		if (Input.GetKeyDown(KeyCode.Q) && !Win && !Failure && !Offed)
		{
			BuiltMenuOpen = !BuiltMenuOpen;
			BuiltMode = false;

			transform.FindChild("ControlGUI").gameObject.SetActiveRecursively(!transform.FindChild("ControlGUI").gameObject.active);
		}

		if (BuiltMenuOpen)
		{

			// The price tooltip opens left of the cursor on the right half of the screen and right
			// of it on the left half.
			if (Input.mousePosition.x > Screen.width/2)
				Price.pixelOffset = new Vector2(-140 + Input.mousePosition.x,15 + Input.mousePosition.y);
			else
				Price.pixelOffset = new Vector2(45 + Input.mousePosition.x,15 + Input.mousePosition.y);


			MoneyT.text = "MONEY: "+Money+" $";

			// Build points are visible only while the menu is open; null entries are skipped, and
			// objects removed with Destroy also compare equal to null.
			for (int i=0;i<Buildpoints.Length;i++)
			{
				if (Buildpoints[i] != null && Buildpoints[i].renderer.enabled == false)
					Buildpoints[i].renderer.enabled = true;
			}
		}
		else
		{
			for (int i=0;i<Buildpoints.Length;i++)
			{
				if (Buildpoints[i] != null && Buildpoints[i].renderer.enabled == true)
					Buildpoints[i].renderer.enabled = false;
			}
		}

		if (BuiltMode)
		{


			// A left click on a BuiltPoint-tagged collider within 1000 units places the chosen
			// turret there, destroys the point so it cannot be reused, and ends build mode after
			// one turret.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,1000))
			{
				if (hit.collider.tag == "BuiltPoint" && Input.GetMouseButtonDown(0))
				{
					// GUIBuild sets CurrentTower to 0 through 3, so Turrets needs four prefabs.
					Instantiate(Turrets[CurrentTower],hit.collider.transform.position,new Quaternion(-90,0,0,90));
					Destroy(hit.collider.gameObject);
					audio.Play();
					BuiltMode = false;
					
				}
			}

		}
	}
}
