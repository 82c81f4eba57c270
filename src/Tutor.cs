/*
 * Runs a tutorial in a GUIText, moving Step from 0 to 6 on key presses or game events. Each check
 * in Update needs the current Step, so steps advance in order, though more than one may pass in a
 * frame. It enables CameraS, waits for a Turret-tagged object, then waits for the first Monster
 * found in Start to be destroyed. The last step clears the text and sets CameraS.RTDH to 2.
 */
using UnityEngine;

public class Tutor : MonoBehaviour {
	public int Step;
	public GameObject EnemyUnit;
	
	// Use this for initialization
	void Start () {
		// Uses integer division: on an 800 by 600 screen the offset is 400 - 200 = 200 across and
		// 300 + 150 = 450 up.
		guiText.pixelOffset = new Vector2(Screen.width/2 - Screen.width/2/2, Screen.height/2+Screen.height/4);
		EnemyUnit = GameObject.FindWithTag("Monster");
	}
	
	// Update is called once per frame
	void Update () {
	if(Step == 0 && Input.GetKeyDown(KeyCode.F)){
		guiText.text = "We intercepted one of the enemy robots and immobilize it. Try your hand on it. \n To open a menu of warfare - press \"Q\"";
			GameObject.Find("Main Camera").GetComponent<CameraS>().enabled = true;
			Step = 1;
	}
	if(Step == 1 && Input.GetKeyDown(KeyCode.Q)){
		guiText.text = "To put a turret - click on the icon you selected turret and click on any of the green circles.";
			Step = 2;
	}
	if(Step == 2 && GameObject.FindWithTag("Turret") != null){
		guiText.text = "Excellent! Mounted turret destroy an enemy unit in no time.";
			Step = 3;
	}
	// The Monster reference compares equal to null once Unity has destroyed that object, which is
	// how the kill is detected.
	if(Step == 3 && EnemyUnit == null){
		guiText.text = "This is the main action of the battle. You need to choose a more suitable turrets and put them in a more suitable place. \n In the upper left corner has a indicator amount of money. For each destroyed robot you will get some money. \nOn the left side menu of combat also have a support forces. Their action you can try in battle.\n Press \"F\" to continue";
			Step = 4;
	}
	if(Step == 4 && Input.GetKeyDown(KeyCode.F)){
		guiText.text = "In real battle enemies will appear out of the purple portal and move to blue portal. \n Do not let them get to blue portal. \n In the upper left corner will be a line with text \"ROBOTS ESCAPED: x/y\" \n it shows how many robots have already passed into the blue portal, and how many can go to the mission was failed. \n Second text-line \"ROBOTS DESTROYED: x/y\" shows the number of robots have been destroyed \n  and how much you need to destroy. \n On this your training is complete. Go into battle! \n To start the first mission - press Space.";
			Step = 5;
	}
	if(Step == 5 && Input.GetKeyDown(KeyCode.Space)){
		guiText.text = string.Empty;
			GameObject.Find("Main Camera").GetComponent<CameraS>().RTDH = 2;
			Step = 6;
	}
	}
}
