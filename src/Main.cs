/*
 * Draws one texture from Resources on each GUI pass, fitted by aspect inside a fixed pixel
 * rectangle.
 */
using UnityEngine;

public class Main : MonoBehaviour 
{
	//--[ Variables

	public float x = 0;
	public float y = 0;
	public float z = 0;
	public float w = 0;
	public GUIStyle QuadScreenNext;
	public GUIStyle InscriptionsValidate;
	public GUIStyle MainMenuOptions;
	public GUIStyle MainMenuInstructions;
	public GUIStyle MainMenuRules;
	public GUIStyle MainMenuRank;
	//--]
	
	
	//--[ Functions
	void Awake()
	{	
	}

	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnGUI()
	{
		// ScaleToFit keeps the aspect ratio inside the rectangle, and the nonzero 10f replaces the
		// texture's own aspect.
		GUI.DrawTexture(new Rect(980,7,900,735),Resources.Load("Game_Screen_00/Game_Screen_00") as Texture2D, ScaleMode.ScaleToFit, true, 10f);
	}
	//--]
}
