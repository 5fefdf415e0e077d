/*
 * Draws the text labels for the end-of-level buttons with immediate-mode GUI, laid out on a
 * 1240x600 reference canvas. Once the level manager reports the level finished, each ending group
 * is looked up by its hierarchy path, and its labels are drawn only if that lookup succeeds and
 * the manager's flags allow it. The clicked state returned by each button is not used.
 */
using UnityEngine;

public class GUI_Level_Text : MonoBehaviour {
	
	// Font Configuration
	public GUIStyle TextStyleLvl;
	public GUIStyle TextStyleLvl1;
	
	public string 	BtnTextLvl1; 
	public string 	BtnTextLvl2;
	public string 	BtnTextLvl3;
	
	// Variables Configuration
	public float 	standardResolution_Lvl_X = 1240; 
	public float 	standardResolution_Lvl_Y = 600;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{		
		// Scales every later GUI rect from the reference size to the screen. On a 2480x1200 screen
		// both factors are 2, so the rect at x 579.5 is drawn at 1159 pixels.
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (Screen.width / standardResolution_Lvl_X, Screen.height / standardResolution_Lvl_Y, 1.0f));
		
		if (Game_Level_Manager.Instance.LevelFinish)
		{		
			GameObject BtnLvl3 = GameObject.Find("__Ending_Game_Win_Grp/__Ending_Game_Btn_Next");
			
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameWinGrp && !Game_Level_Manager.Instance.EndingGameWinInsertCodeGrp.active)
			{
				BtnTextLvl3 = "suivant";
				GUI.Button(new Rect(579.5f, 542.0f, 330.0f, 65.0f), BtnTextLvl3, TextStyleLvl);
			}
			// The same variable is reused for the code-entry group. The three blocks below share
			// this lookup and condition, so their labels appear together, and only after that
			// object's animation stops.
			BtnLvl3 = GameObject.Find("__Ending_Game_Insert_Code_Win/__Ending_Game_Btn_Main_Menu");
			
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameWinInsertCodeGrp && !BtnLvl3.animation.isPlaying)
			{
				BtnTextLvl2 = "suivant";
				GUI.Button(new Rect(581.0f, 542.0f, 330.0f, 65.0f), BtnTextLvl2, TextStyleLvl1);
			}
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameWinInsertCodeGrp && !BtnLvl3.animation.isPlaying)
			{
				BtnTextLvl2 = "menu";
				GUI.Button(new Rect(484.5f, 542.0f, 330.0f, 65.0f), BtnTextLvl2, TextStyleLvl);
			}
			
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameWinInsertCodeGrp && !BtnLvl3.animation.isPlaying)
			{
				BtnTextLvl2 = "rejouer";
				GUI.Button(new Rect(686.0f, 542.0f, 330.0f, 65.0f), BtnTextLvl2, TextStyleLvl);
			}

			// The lose path mirrors the win path, with its own next button and code-entry group.
			BtnLvl3 = GameObject.Find("__Ending_Game_Loose_Grp/__Ending_Game_Btn_Next");
			
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameLooseGrp && !Game_Level_Manager.Instance.EndingGameLooseInsertCodeGrp.active)
			{
				BtnTextLvl3 = "suivant";
				GUI.Button(new Rect(579.5f, 542.0f, 330.0f, 65.0f), BtnTextLvl3, TextStyleLvl);
				print(Game_Level_Manager.Instance.EndingGameLooseInsertCodeGrp);
			}
			
			BtnLvl3 = GameObject.Find("__Ending_Game_Insert_Code_Loose/__Ending_Game_Btn_Main_Menu");
			
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameLooseInsertCodeGrp && !BtnLvl3.animation.isPlaying)
			{
				BtnTextLvl1 = "menu";
				GUI.Button(new Rect(537.0f, 540.0f, 330.0f, 65.0f), BtnTextLvl1, TextStyleLvl);
			}
			
			if(BtnLvl3 != null)
			if(Game_Level_Manager.Instance.EndingGameLooseInsertCodeGrp && !BtnLvl3.animation.isPlaying)
			{
				BtnTextLvl1 = "rejouer";
				GUI.Button(new Rect(634.0f, 540.0f, 330.0f, 65.0f), BtnTextLvl1, TextStyleLvl);
			}
		}

	}
}
