/*
 * Draws the text labels on menu buttons for the current menu state, using the same 1240x600
 * reference scaling as the level labels. Each label appears only when the menu state string
 * matches exactly and the watched screen object is not animating, so text stays hidden during
 * screen transitions.
 */
using UnityEngine;

public class GUI_Menu_Text : MonoBehaviour {
	
	// Font Configuration
	public GUIStyle TextStyle;
	
	public string BtnText;
	
	// Variables Configuration
	public float 	standardResolution_04InstructionsX = 1240; 
	public float 	standardResolution_04InstructionsY = 600;
	
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (Screen.width / standardResolution_04InstructionsX, Screen.height / standardResolution_04InstructionsY, 1.0f));
		
		// This object must exist and be active whenever this component draws, because the checks
		// below read its animation with no null test.
		GameObject GameScreen_03 = GameObject.Find("Game_Screen_03");
		
		if(Main_Menus.Instance.CurrentMenuState == "GS_04_Grp" && !GameScreen_03.animation.isPlaying)
		{
			BtnText = "menu";
			GUI.Button(new Rect(594.0f, 522.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
		
#region Instructions
		if(Main_Menus.Instance.CurrentMenuState == "GS_04_Grp_Instructions" && !GameScreen_03.animation.isPlaying)
		{
			BtnText = "menu";
			GUI.Button(new Rect(594.0f, 530.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
		
#endregion
		
		if(Main_Menus.Instance.CurrentMenuState == "GS_05_Grp" && !GameScreen_03.animation.isPlaying)
		{
			BtnText = "menu";
			GUI.Button(new Rect(594.0f, 530.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
		
		if(Main_Menus.Instance.CurrentMenuState == "GS_06_Grp" && !GameScreen_03.animation.isPlaying)
		{
			BtnText = "menu";
			GUI.Button(new Rect(594.0f, 530.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
		
		// States 07 and 08 wait on this object's animation instead of Game_Screen_03's, with the
		// same requirement that it be found.
		GameObject GameScreen_07 = GameObject.Find("Game_Screen_07");
		
		#region Classement Screen Btn
		
		// The ranking state shows two labels under one condition: OK on the left and menu at x
		// 1095 on the right.
		if(Main_Menus.Instance.CurrentMenuState == "GS_07_Grp" && !GameScreen_07.animation.isPlaying)
		{
			BtnText = "OK";
			GUI.Button(new Rect(93.0f, 526.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
		
		if(Main_Menus.Instance.CurrentMenuState == "GS_07_Grp" && !GameScreen_07.animation.isPlaying)
		{
			BtnText = "menu";
			GUI.Button(new Rect(1095.0f, 526.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
		#endregion
		
		if(Main_Menus.Instance.CurrentMenuState == "GS_08_Grp" && !GameScreen_07.animation.isPlaying)
		{
			BtnText = "retour";
			GUI.Button(new Rect(1109.0f, 524.0f, 330.0f, 65.0f), BtnText, TextStyle);
		}
	}
}
