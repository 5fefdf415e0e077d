/*
 * Runs one level scene: Awake fills prefab tables from Resources for the loaded level, and Start
 * lays out items and obstacles 66 units apart along x. Each frame, Update animates the police
 * light, turns the hit count into the health bar, runs the timer and score, and sets LevelFinish
 * after three hits or once Char_Controller.Instance reports LevelPercentxPos of at least 0.15.
 * After that it plays the win or loss ending and handles the end-screen buttons, and OnGUI draws
 * the code field. Score upload, bonus and code checks run as coroutines started on
 * Game_Core_Manager.Instance.
 */
using UnityEngine;

public class Game_Level_Manager : MonoBehaviour 
{
	/// <summary>
	/// Holds the run's values, each paired with a string companion; Awake clears the score, hit and
	/// HitCounter strings, and Update writes Timer and its formatted text each running frame.
	/// </summary>
	public struct MAC_Data_Struct  // variable container
	{
		public int Score;
		public string __Sval;
	
		public int Level;
		public string __Lval;
	
		public float Timer;
		public string __Tval;
	
		/// <summary>
		/// The hit count is kept as a string whose length is the number of hits: Update shows two
		/// bars at length 1, one bar at length 2, and ends the level at length 3.
		/// </summary>
		public string HitCounter;
		public string __Hval;
	}
	
	/// <summary>
	/// Set in Awake to the latest instance, so the most recently loaded level's manager is the one
	/// other scripts reach.
	/// </summary>
	public static Game_Level_Manager Instance = null;
	public GUIStyle GUI_Style_A;
	public GUIStyle GUI_Style_B;
	public Texture2D Cursor;
	
	/// <summary>
	/// Filled by the text field in OnGUI, which limits it to 20 characters.
	/// </summary>
	public string BonusCode = string.Empty;
	public bool LevelFinish = false;
	public MAC_Data_Struct MAC;
	
	public bool EnableSound = false;
	public bool PauseMenuActive = false;

	public bool DisplayCodeRequest = false;
	public bool WaitCodeVerification = false;
	
	/// <summary>
	/// Time.time at the first frame the run starts, subtracted from Time.time so MAC.Timer counts
	/// from the start of the run and not from scene load.
	/// </summary>
	public float TimerOffsetCounter = 0.00f;	
	/// <summary>
	/// Guards TimerOffsetCounter so it is captured only once per level.
	/// </summary>
	public bool TimerOffsetAffect = false;
	private GameObject timer;
	
	public Object[] PoliceLightFrames;
	/// <summary>
	/// A float index advanced by 0.4 per frame and floored when used, so each texture stays on
	/// screen for two or three frames.
	/// </summary>
	private float PoliceLightFrameIndex = 0;
	public GameObject PoliceLightGUI;
	
	public GameObject HealthBar;
	public Texture2D HealthBar3T;
	public Texture2D HealthBar2T;
	public Texture2D HealthBar1T;
	
	/// <summary>
	/// Seconds since the ending began, grown only while the player object still exists; the ending
	/// groups appear at 3 seconds and the score at 5.
	/// </summary>
	public float EndingTimer = 0;
	public GameObject EndingGameLooseGrp;
	public GameObject EndingGameWinGrp;
	public GameObject EndingGameLooseInsertCodeGrp;
	public GameObject EndingGameWinInsertCodeGrp;
	public GameObject EndingGameScore;
	public GameObject EndingGameQuad;
	public Object[] QuadAnimFrames;
	private float QuadAnimFrameIndex = 0;
	
	/// <summary>
	/// The tag and table index of the last obstacle placed, read by the next obstacle pick and by
	/// ItemsGenerator to choose the item height.
	/// </summary>
	private string PreviousObstacleTag = string.Empty;
	private int PreviousObstacleIndex = -1;
	private GameObject PreviousObstacleObj;
	
	/// <summary>
	/// A name fragment that Level_02 obstacle picks must not contain; it becomes
	/// "Obstacle_02_Car_B_Collider" once that prefab has been spawned, so that car appears at most
	/// once per level.
	/// </summary>
	string Level02_BannedElement01 = "none";
	
	/// <summary>
	/// Advanced by 66 before each obstacle is placed, so the first lands at x = -6, the second at
	/// 60 and the tenth at 588.
	/// </summary>
	private float ObstacleOffset = -72.00f; // -72.00f
	/// <summary>
	/// Each table is filled only in Awake and only for its own level, and ObstaclesGenerator reads
	/// the one matching the loaded level name.
	/// </summary>
	GameObject[] ObstaclesA = new GameObject[10];
	
	GameObject[] ObstaclesB = new GameObject[9];
	
	GameObject[] ObstaclesC = new GameObject[12];
	
	GameObject[] ObstaclesD = new GameObject[8];
	
	/// <summary>
	/// Shares the -72 start and 66 step with the obstacles, so item n and obstacle n sit at the
	/// same base x before the item's own 15 or 20 unit shift.
	/// </summary>
	private float ItemsOffset = -72.00f; // -72.00f
	GameObject[] Items_Products = new GameObject[12];
	
	/// <summary>
	/// Counts how often each bonus kind has been drawn; the count goes up even when the draw is
	/// turned down.
	/// </summary>
	public int BonusLifeNbr = 0;
	public int BonusSpeedNbr = 0;
	public int BonusShieldNbr = 0;
	private int BonusPointNbr = 0;
	
	/// <summary>
	/// Index of the last item drawn, used so two neighbouring slots never draw the same prefab.
	/// </summary>
	private int PreviousProductIndex = -1;
	private GameObject player;
	private GameObject camera;
	private GameObject score;	
	
	public Rect temp;	
	
	/// <summary>
	/// The virtual screen size that OnGUI scales to the real screen, so GUI rectangles are given in
	/// a 1240 by 600 space.
	/// </summary>
	public float standardResolution_04InstructionsX = 1240.00f;
	public float standardResolution_04InstructionsY = 600.00f;
	
	
	/// <summary>
	/// Fills the singleton reference, the item table and the current level's obstacle table, and
	/// copies the sound settings, so everything Start and Update read is ready before Start runs.
	/// </summary>
	private void Awake ()
	{
		/// INIT SINGLETON	INSTANCE
		
		Instance = this;
		
		/// INIT TIMESCALE
		
		Time.timeScale = 1.00f; // default = 1.00f;
		
		/// INIT CURSOR
		
		Screen.showCursor = false;
		
		
		/// INIT PRODUCT TABLE
				
		Items_Products[0] = Resources.Load("__Items_Product_01") as GameObject;
		// Items_Products must keep exactly these twelve prefabs in this order, since
		// ItemsGenerator redraws from index 5 up and tests names for bonus kinds.
		Items_Products[1] = Resources.Load("__Items_Product_02") as GameObject;
		Items_Products[2] = Resources.Load("__Items_Product_03") as GameObject;
		Items_Products[3] = Resources.Load("__Items_Product_04") as GameObject;
		Items_Products[4] = Resources.Load("__Items_Product_05") as GameObject;
		Items_Products[5] = Resources.Load("__Items_Product_06") as GameObject;
		Items_Products[6] = Resources.Load("__Items_Product_07") as GameObject;
		Items_Products[7] = Resources.Load("__Items_Product_08") as GameObject;
		Items_Products[8] = Resources.Load("__Items_Product_09") as GameObject;
		Items_Products[9] = Resources.Load("__Items_Product_10") as GameObject;
		Items_Products[10] = Resources.Load("__Items_Product_11") as GameObject;
		Items_Products[11] = Resources.Load("__Items_Product_12") as GameObject;
		
		
		/// INIT OBSTACLES TABLES
		
		if (Application.loadedLevelName == "Level_01")
		{
			// Only the table for the loaded level name is filled; the other three stay all null.
			ObstaclesA[0] = Resources.Load("Obstacle_01_Garbage_A") as GameObject;
			ObstaclesA[1] = Resources.Load("Obstacle_01_Garbage_B") as GameObject;
			ObstaclesA[2] = Resources.Load("Obstacle_02_Car_A") as GameObject;
			ObstaclesA[3] = Resources.Load("Obstacle_03_Container_A_Collider") as GameObject;
			ObstaclesA[4] = Resources.Load("Obstacle_04_Site_A") as GameObject;
			ObstaclesA[5] = Resources.Load("Obstacle_05_Shop_A_Collider") as GameObject;
			ObstaclesA[6] = Resources.Load("Obstacle_10_Station_A_Collider") as GameObject;
			ObstaclesA[7] = Resources.Load("Obstacle_06_Grid_A") as GameObject;
			ObstaclesA[8] = Resources.Load("Obstacle_06_Grid_C") as GameObject;
			ObstaclesA[9] = Resources.Load("Obstacle_08_Taft_Panel_A") as GameObject;
		}
		
		if (Application.loadedLevelName == "Level_02")
		{
			ObstaclesB[0] = Resources.Load("Obstacle_01_Garbage_C") as GameObject;
			ObstaclesB[1] = Resources.Load("Obstacle_02_Car_B_Collider") as GameObject;
			ObstaclesB[2] = Resources.Load("Obstacle_02_Car_C_Collider") as GameObject;
			ObstaclesB[3] = Resources.Load("Obstacle_05_Shop_C_Collider") as GameObject;
			ObstaclesB[4] = Resources.Load("Obstacle_06_Grid_B") as GameObject;
			ObstaclesB[5] = Resources.Load("Obstacle_07_Sunshade_A") as GameObject;
			ObstaclesB[6] = Resources.Load("Obstacle_08_Taft_Panel_A") as GameObject;
			ObstaclesB[7] = Resources.Load("Obstacle_09_Wires_A") as GameObject;
			ObstaclesB[8] = Resources.Load("Obstacle_09_Wires_B") as GameObject;
		}
		
		if (Application.loadedLevelName == "Level_03")
		{
			ObstaclesC[0] = Resources.Load("Obstacle_01_Garbage_A") as GameObject;
			ObstaclesC[1] = Resources.Load("Obstacle_01_Garbage_B") as GameObject;
			ObstaclesC[2] = Resources.Load("Obstacle_02_Car_A") as GameObject;
			ObstaclesC[3] = Resources.Load("Obstacle_02_Car_B_Collider") as GameObject;
			ObstaclesC[4] = Resources.Load("Obstacle_03_Container_A_Collider") as GameObject;
			ObstaclesC[5] = Resources.Load("Obstacle_04_Site_A") as GameObject;
			ObstaclesC[6] = Resources.Load("Obstacle_05_Shop_A_Collider") as GameObject;
			ObstaclesC[7] = Resources.Load("Obstacle_05_Shop_B_Collider") as GameObject;
			ObstaclesC[8] = Resources.Load("Obstacle_10_Station_A_Collider") as GameObject;
			ObstaclesC[9] = Resources.Load("Obstacle_06_Grid_A") as GameObject;
			ObstaclesC[10] = Resources.Load("Obstacle_06_Grid_C") as GameObject;
			ObstaclesC[11] = Resources.Load("Obstacle_08_Taft_Panel_A") as GameObject;
		}
		
		if (Application.loadedLevelName == "Level_04")
		{
			ObstaclesD[0] = Resources.Load("Obstacle_01_Garbage_C") as GameObject;
			ObstaclesD[1] = Resources.Load("Obstacle_05_Shop_A_Collider") as GameObject;
			ObstaclesD[2] = Resources.Load("Obstacle_10_Station_A_Collider") as GameObject;
			ObstaclesD[3] = Resources.Load("Obstacle_06_Grid_A") as GameObject;
			ObstaclesD[4] = Resources.Load("Obstacle_06_Grid_C") as GameObject;
			ObstaclesD[5] = Resources.Load("Obstacle_08_Taft_Panel_A") as GameObject;
			ObstaclesD[6] = Resources.Load("Obstacle_11_Water") as GameObject;
			ObstaclesD[7] = Resources.Load("Obstacle_07_Sunshade_B") as GameObject;
		}
		
		// Clearing HitCounter makes its length zero, which keeps the health bar full until the
		// first hit.
		MAC.__Sval = MAC.__Hval = MAC.HitCounter = string.Empty;
		HealthBar.guiTexture.texture = HealthBar3T;
		
		// The sound settings are copied only when the persistent core manager object exists, for
		// example when the level is loaded directly without it.
		GameObject CoreManager	= GameObject.Find("__Game_Core_Manager");
		if (CoreManager != null)
		{
			GameObject SoundSystemA	= GameObject.Find("AmbientSound");
			SoundSystemA.GetComponent<AudioSource>().mute		= Game_Core_Manager.Instance.AmbientSoundMute;
			SoundSystemA.GetComponent<AudioSource>().volume	= Game_Core_Manager.Instance.AmbientSoundVolume;
			
			GameObject SoundSystemB	= GameObject.Find("FxSound");
			SoundSystemB.GetComponent<AudioSource>().volume	= Game_Core_Manager.Instance.FxSoundVolume;
			SoundSystemB.GetComponent<AudioSource>().mute 	= Game_Core_Manager.Instance.FxSoundMute;
		}
	}
		
	/// <summary>
	/// Looks up the HUD objects, player and camera, then builds the whole level up front: 35 items
	/// and then 50, 60, 70 or 70 obstacles for levels 1 to 4.
	/// </summary>
	private void Start ()
	{
		timer		= GameObject.Find("HUD_Timer");
		player	= GameObject.FindWithTag("Player");
		camera	= GameObject.FindWithTag("MainCamera");
		score		= GameObject.Find("HUD_Score");
				

		if (Application.loadedLevelName == "Level_01")
		{
			// Items are generated before any obstacle, so PreviousObstacleTag is still empty and
			// ItemsGenerator uses its low placement for all of them.
			for (int i=0 ; i < 35 ; i++)
			{
				ItemsGenerator();
			}
		
			for (int i=0 ; i < 50 ; i++)
			{
				ObstaclesGenerator();
			}
		}
		
		if (Application.loadedLevelName == "Level_02")
		{
			for (int i=0 ; i < 35 ; i++)
			{
				ItemsGenerator();
			}
		
			for (int i=0 ; i < 60 ; i++)
			{
				ObstaclesGenerator();
			}
		}
		
		if (Application.loadedLevelName == "Level_03")
		{
			for (int i=0 ; i < 35 ; i++)
			{
				ItemsGenerator();
			}
		
			for (int i=0 ; i < 70 ; i++)
			{
				ObstaclesGenerator();
			}
		}
		
		if (Application.loadedLevelName == "Level_04")
		{
			for (int i=0 ; i < 35 ; i++)
			{
				ItemsGenerator();
			}
		
			for (int i=0 ; i < 70 ; i++)
			{
				ObstaclesGenerator();
			}
		}
		
		// Started by name on the core manager, so the coroutine runs on that object and not on
		// this level manager.
		Game_Core_Manager.Instance.StartCoroutine("BonusVerification");
			
	}
	
	private void Update () 
	{		
		if (!LevelFinish)
		{
			// PoliceLightFrames needs at least ten textures, because the index runs from 0 up to
			// below 10 before wrapping.
			PoliceLightGUI.guiTexture.texture = PoliceLightFrames[Mathf.FloorToInt(PoliceLightFrameIndex)] as Texture2D;
			PoliceLightFrameIndex += 0.40f;		// animation speed
			if (PoliceLightFrameIndex >= 10)
			{
				PoliceLightFrameIndex = 0;
			}
		}
		
		if (!LevelFinish)
		{
			if (MAC.HitCounter.Length == 1)
			{
				HealthBar.guiTexture.texture = HealthBar2T;
			}
			
			if (MAC.HitCounter.Length == 2)
			{
				HealthBar.guiTexture.texture = HealthBar1T;
			}
			
			// The third hit clears the health bar and HitCounter and sets LevelFinish; Update's
			// loss ending runs because LevelPercentxPos is then still below 0.15.
			if (MAC.HitCounter.Length == 3)
			{
				HealthBar.guiTexture.texture = null;
				MAC.HitCounter = string.Empty;
				LevelFinish = true;
				
				GameObject PoliceSoundSource = GameObject.Find("PoliceSound");
				PoliceSoundSource.GetComponent<AudioSource>().enabled = false;
				
				Char_Controller.Instance.DustEffect.active 		= false;
				Char_Controller.Instance.SuperModeEffect.active = false;
				Char_Controller.Instance.ShieldModeEffect.active = false;
			}
		}
		
		// The timer, score text and win check run only while the character is moving, the pause
		// menu is closed and the level is not finished.
		if (!Char_Controller.Instance.IdleActive && !PauseMenuActive && !LevelFinish)
		{
			if (!TimerOffsetAffect)
			{
				TimerOffsetCounter = Time.time;
				TimerOffsetAffect = true;
			}
			
			// Time.time follows Time.timeScale, so the zero scale set by the pause button also
			// stops this timer.
			MAC.Timer	= Time.time - TimerOffsetCounter;
			// The invariant culture always gives a dot as the decimal mark, whatever the device
			// locale.
			MAC.__Tval 	= (Time.time - TimerOffsetCounter).ToString("00.00", System.Globalization.CultureInfo.InvariantCulture);
			
			
			score.guiText.text = MAC.Score.ToString() + " Pt";
			
			// Manage the timer display, one sequence per minute
			if (MAC.Timer > 60.00f)
			{
				// second sequence
				if (MAC.Timer > 60.00f && MAC.Timer < 120.00f)
				{
					float convert = float.Parse(MAC.Timer.ToString("00.00"));
					float second_seq_offset = (convert - 60.00f);
					timer.guiText.text = "01." + second_seq_offset.ToString("00.00");
				}
				
				// third sequence
				if (MAC.Timer > 120.00f && MAC.Timer < 180.00f)
				{
					float convert = float.Parse(MAC.Timer.ToString("00.00"));
					float second_seq_offset = (convert - 120.00f);
					timer.guiText.text = "02." + second_seq_offset.ToString("00.00");
				}
				
				// fourth sequence
				if (MAC.Timer > 180.00f && MAC.Timer < 240.00f)
				{
					float convert = float.Parse(MAC.Timer.ToString("00.00"));
					float second_seq_offset = (convert - 180.00f);
					timer.guiText.text = "03." + second_seq_offset.ToString("00.00");
				}
			}
			else
			{
				// first sequence
				timer.guiText.text = MAC.Timer.ToString("00.00");
			}
			
			// check for victory
			if (Char_Controller.Instance.LevelPercentxPos >= 0.15f)
			{
				LevelFinish = true;
				Game_Core_Manager.Instance.StartCoroutine("UpdateScoreWebService");
				
				GameObject PoliceSoundSource = GameObject.Find("PoliceSound");
				PoliceSoundSource.GetComponent<AudioSource>().enabled = false;
				
				Char_Controller.Instance.DustEffect.active 		= false;
				Char_Controller.Instance.SuperModeEffect.active = false;
				Char_Controller.Instance.ShieldModeEffect.active = false;
			}
		}
		
		// Win ending: it runs every frame after the win until the win code group is shown, pinning
		// the player at a fixed height without physics and forcing the run animation.
		if (LevelFinish && Char_Controller.Instance.LevelPercentxPos >= 0.15f && !EndingGameWinInsertCodeGrp.active)
		{
			Time.timeScale = 1.00f;
			
			if (player != null)
			{
				// player position ADJUST
				player.transform.position = new Vector3(player.transform.position.x, 0.521747f, player.transform.position.z);
				player.rigidbody.velocity = Vector3.zero;
				player.rigidbody.useGravity = false;
				player.GetComponent<CapsuleCollider>().enabled = false;
				
				// player animation ADJUST
				Char_Controller.Instance.GoForward			= true;
				Char_Controller.Instance.RunActive			= true;
				Char_Controller.Instance.JumpActive		= false;
				Char_Controller.Instance.AvoidActive		= false;
				Char_Controller.Instance.CrouchActive		= false;
				Char_Controller.Instance.GripActive		= false;
				Char_Controller.Instance.ClimbActive		= false;
				Char_Controller.Instance.FallActive		= false;
				Char_Controller.Instance.HitActive			= false;
				Char_Controller.Instance.BlockedActive	= false;
				
				// camera position ADJUST	
				camera.transform.parent = transform;		
				// The camera is parented to this manager so it no longer follows the player, then
				// held at a fixed height.
				camera.transform.position = new Vector3(camera.transform.position.x, 8.809626f, camera.transform.position.z);	
				
				EndingTimer += Time.deltaTime;
			}
						
			if (EndingTimer > 3.0f && !EndingGameWinGrp.active)
			{
				EndingGameWinGrp.SetActiveRecursively(true);
			}
			
			// After five seconds the score is shown and the player destroyed; Unity then compares
			// the destroyed object equal to null, so the block above stops and EndingTimer stays
			// above 5.
			if (EndingTimer > 5.0f)
			{
				if (!EndingGameLooseInsertCodeGrp.active || !EndingGameWinInsertCodeGrp.active)
				{
					EndingGameScore.active = true;
					EndingGameScore.guiText.text = MAC.Score.ToString() + " Pt";
					
					
					Destroy(player);
				}
			}		
		}
		
		
		
		// Loss ending: it runs every frame after a loss until the loss code group is shown,
		// switching the character to its arrested animation and freezing its physics.
		if (LevelFinish && Char_Controller.Instance.LevelPercentxPos < 0.15f && !EndingGameLooseInsertCodeGrp.active)
		{
			Time.timeScale = 1.00f;
			
			if (player != null)
			{
				// player animation ADJUST
				Char_Controller.Instance.GoForward			= false;
				Char_Controller.Instance.RunActive			= false;
				Char_Controller.Instance.JumpActive		= false;
				Char_Controller.Instance.AvoidActive		= false;
				Char_Controller.Instance.CrouchActive		= false;
				Char_Controller.Instance.GripActive		= false;
				Char_Controller.Instance.ClimbActive		= false;
				Char_Controller.Instance.FallActive		= false;
				Char_Controller.Instance.HitActive			= false;
				Char_Controller.Instance.BlockedActive	= false;
				Char_Controller.Instance.ArrestedActive	= true;
				
				// player position ADJUST
				player.rigidbody.velocity = Vector3.zero;
				player.rigidbody.useGravity = false;
				player.GetComponent<CapsuleCollider>().enabled = false;
				
				// camera position ADJUST	
				camera.transform.parent = transform;		
				camera.transform.position = new Vector3(camera.transform.position.x, 8.809626f, camera.transform.position.z);	
				
				EndingTimer += Time.deltaTime;
			}
						
			if (EndingTimer > 3.0f && !EndingGameLooseGrp.active)
			{
				EndingGameLooseGrp.SetActiveRecursively(true);
			}
			
			if (EndingTimer > 5.0f)
			{
				if (!EndingGameLooseInsertCodeGrp.active || !EndingGameWinInsertCodeGrp.active)
				{
					EndingGameScore.active = true;
					EndingGameQuad.active = true;
					EndingGameScore.guiText.text = MAC.Score.ToString() + " Pt";
					// QuadAnimFrames needs at least 42 textures, since the index climbs by 0.4 per
					// frame and then holds at 41 on the last frame.
					EndingGameQuad.guiTexture.texture = QuadAnimFrames[Mathf.FloorToInt(QuadAnimFrameIndex)] as Texture2D;
					
					QuadAnimFrameIndex += 0.40f;		// animation speed
					if (QuadAnimFrameIndex >= 41)
					{
						QuadAnimFrameIndex = 41;
					}
					
					Destroy(player);
				}
			}		
		}
		
		
		
		// Each button is found by name and tested against the mouse every frame, so a button
		// missing from the scene is skipped.
		GameObject Menu			= GameObject.Find("UI_Back_Menu");
		if (Menu != null && Menu.gameObject.guiTexture.HitTest(Input.mousePosition) && !LevelFinish)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Game_Core_Manager.Instance.MenuDisplay = "MainMenu";
				Application.LoadLevel(0);
			}
		}
		
		GameObject Pause			= GameObject.Find("UI_Pause_Menu");
		if (Pause != null && Pause.gameObject.guiTexture.HitTest(Input.mousePosition) && !LevelFinish)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The pressed look is loaded by swapping "_Inactif" and "_Actif" in the current
				// texture name, so both textures must exist under Resources/_In_Game.
				if (!PauseMenuActive)
				{
					Texture2D NormalB 	= Resources.Load("_In_Game/" + Pause.guiTexture.texture.name.Replace("_Inactif", "_Actif")) as Texture2D;
					Pause.guiTexture.texture = NormalB;
						
					PauseMenuActive = true;
					// A zero time scale stops physics and the timer; leaving the pause menu puts
					// the scale back to 1.
					Time.timeScale = 0.00f;
				}
				else
				{
					Texture2D NormalB 	= Resources.Load("_In_Game/" + Pause.guiTexture.texture.name.Replace("_Actif", "_Inactif")) as Texture2D;
					Pause.guiTexture.texture = NormalB;
						
					PauseMenuActive = false;
					Time.timeScale = 1.00f;
				}
			}
		}
		
		GameObject Sound		= GameObject.Find("UI_Sound");
		if (Sound != null && Sound.gameObject.guiTexture.HitTest(Input.mousePosition) && !LevelFinish)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The toggle writes the mute flags to the core manager, so the choice stays stored
				// there, and applies them to the ambient, effects and police audio sources.
				if (EnableSound)
				{
					Texture2D NormalA 	= Resources.Load("_In_Game/UI_Sound_Off_OnNormal") as Texture2D;
					Sound.guiTexture.texture = NormalA;
					EnableSound = false;
					
					GameObject CoreManager	= GameObject.Find("__Game_Core_Manager");
					if (CoreManager != null)
					{
						Game_Core_Manager.Instance.AmbientSoundMute = false;
						Game_Core_Manager.Instance.FxSoundMute = false;
						GameObject SoundSystemA	= GameObject.Find("AmbientSound");
						SoundSystemA.GetComponent<AudioSource>().mute	= Game_Core_Manager.Instance.AmbientSoundMute;
						GameObject SoundSystemB	= GameObject.Find("FxSound");
						SoundSystemB.GetComponent<AudioSource>().mute	= Game_Core_Manager.Instance.FxSoundMute;
						
						GameObject PoliceSoundSource = GameObject.Find("PoliceSound");
						PoliceSoundSource.GetComponent<AudioSource>().mute = Game_Core_Manager.Instance.FxSoundMute;
					}
				}
				else
				{
					Texture2D NormalB 	= Resources.Load("_In_Game/UI_Sound_On_OnNormal") as Texture2D;
					Sound.guiTexture.texture = NormalB;
					EnableSound = true;
					
					GameObject CoreManager	= GameObject.Find("__Game_Core_Manager");
					if (CoreManager != null)
					{
						Game_Core_Manager.Instance.AmbientSoundMute = true;
						Game_Core_Manager.Instance.FxSoundMute = true;
						GameObject SoundSystemA	= GameObject.Find("AmbientSound");
						SoundSystemA.GetComponent<AudioSource>().mute	= Game_Core_Manager.Instance.AmbientSoundMute;
						GameObject SoundSystemB	= GameObject.Find("FxSound");
						SoundSystemB.GetComponent<AudioSource>().mute	= Game_Core_Manager.Instance.FxSoundMute;
						
						GameObject PoliceSoundSource = GameObject.Find("PoliceSound");
						PoliceSoundSource.GetComponent<AudioSource>().mute = Game_Core_Manager.Instance.FxSoundMute;
					}
				}
			}
		}
		
		
		GameObject Next		= GameObject.Find("__Ending_Game_Btn_Next");
		// Next responds only once the score is showing, no code group is open yet, and its own
		// animation has finished.
		if (Next != null && Next.gameObject.guiTexture.HitTest(Input.mousePosition) && LevelFinish && !Next.animation.isPlaying &&
		    !EndingGameLooseInsertCodeGrp.active && !EndingGameWinInsertCodeGrp.active && EndingGameScore.active)
		{
			if (Input.GetMouseButtonDown(0))
			{						
				if (EndingGameWinGrp.active)
				{
					EndingGameWinInsertCodeGrp.SetActiveRecursively(true);
					EndingGameScore.guiText.enabled = false;
				}
				
				if (EndingGameLooseGrp.active)
				{
					EndingGameLooseInsertCodeGrp.SetActiveRecursively(true);
					EndingGameScore.guiText.enabled = false;
					EndingGameQuad.guiTexture.enabled = false;
				}
				
				// This flag, with LevelFinish, makes OnGUI draw the bonus code field.
				DisplayCodeRequest = true;
			}
		}
		
		
		GameObject MainMenu		= GameObject.Find("__Ending_Game_Btn_Main_Menu");
		if (MainMenu != null && MainMenu.gameObject.guiTexture.HitTest(Input.mousePosition) && LevelFinish && 
			!MainMenu.animation.isPlaying)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Game_Core_Manager.Instance.MenuDisplay = "MainMenu";
				Application.LoadLevel(0);
			}
		}
		
		
		// Continue loads the next level of the chain from Level_01 to Level_04, and from Level_04
		// it returns to the main menu in scene 0.
		GameObject Continue		= GameObject.Find("__Ending_Game_Btn_Continue");
		if (Continue != null && Continue.gameObject.guiTexture.HitTest(Input.mousePosition) && LevelFinish && 
			!Continue.animation.isPlaying)
		{
			if (Input.GetMouseButtonDown(0))
			{
				print("Continue");
				
				if (Application.loadedLevelName == "Level_01")
				{
					Application.LoadLevel("Level_02");
				}
				
				if (Application.loadedLevelName == "Level_02")
				{
					Application.LoadLevel("Level_03");
				}
				
				if (Application.loadedLevelName == "Level_03")
				{
					Application.LoadLevel("Level_04");
				}
				
				if (Application.loadedLevelName == "Level_04")
				{
					Game_Core_Manager.Instance.MenuDisplay = "MainMenu";
					Application.LoadLevel(0);
				}
			}
		}
		
		
		GameObject PlayAgain	= GameObject.Find("__Ending_Game_Btn_Play_Again");
		if (PlayAgain != null && PlayAgain.gameObject.guiTexture.HitTest(Input.mousePosition) && LevelFinish && 
			!PlayAgain.animation.isPlaying)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// Reloads the current scene by name, which runs Awake and Start again and lays out
				// a new random level.
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		
		
		GameObject Submit		= GameObject.Find("__Ending_Game_Btn_Submit_Code");
		// The Submit button is not gated on LevelFinish; WaitCodeVerification keeps a second click
		// from starting another check while one is pending.
		if (Submit != null && Submit.gameObject.guiTexture.HitTest(Input.mousePosition) && !Submit.animation.isPlaying)
		{
			if (Input.GetMouseButtonDown(0) && !WaitCodeVerification)
			{
				WaitCodeVerification = true;
				Game_Core_Manager.Instance.StartCoroutine("CodeVerification");
			}
		}
	}
	
	/// <summary>
	/// Places one obstacle for the loaded level: it draws a random index from that level's table,
	/// redraws until the rules below hold, records the pick, and instantiates it 66 units past the
	/// previous one, keeping the prefab's own y, z and rotation.
	/// </summary>
	public void ObstaclesGenerator()
	{
		int IndexRaw = 0;
		int OffsetPosition = 0;

		int IndexLimit = 0;
		
		/// LEVEL 01 ///
		if (Application.loadedLevelName == "Level_01")
		{
			IndexLimit = ObstaclesA.Length;
		}
		
		/// LEVEL 02 ///
		if (Application.loadedLevelName == "Level_02")
		{
			IndexLimit = ObstaclesB.Length;
		}
		
		/// LEVEL 03 ///
		if (Application.loadedLevelName == "Level_03")
		{
			IndexLimit = ObstaclesC.Length;
		}

		/// LEVEL 04 ///
		if (Application.loadedLevelName == "Level_04")
		{
			IndexLimit = ObstaclesD.Length;
		}
		
		
		if (Application.loadedLevelName == "Level_01")
		{
			// A draw is rejected if it repeats the last index or tag, or if it follows Climb with
			// Crouch or Crouch with Climb; the loops end only when every rule holds, so the table
			// needs at least one entry whose tag differs from the last pick.
			do
			{
				do
				{
					do
					{
						IndexRaw = Random.Range(0, IndexLimit);
						
					}while((IndexRaw == PreviousObstacleIndex || ObstaclesA[IndexRaw].gameObject.tag == PreviousObstacleTag ));
				
				}while (PreviousObstacleTag == "Climb" && ObstaclesA[IndexRaw].gameObject.tag == "Crouch");
				
			}while (PreviousObstacleTag == "Crouch" && ObstaclesA[IndexRaw].gameObject.tag == "Climb");
			
			PreviousObstacleIndex 	= IndexRaw;
			PreviousObstacleTag		= ObstaclesA[IndexRaw].gameObject.tag;
			
			ObstacleOffset += 66.00f;
			
			PreviousObstacleObj = Instantiate(ObstaclesA[IndexRaw], new Vector3(ObstacleOffset + OffsetPosition, ObstaclesA[IndexRaw].transform.position.y, ObstaclesA[IndexRaw].transform.position.z), ObstaclesA[IndexRaw].transform.rotation) as GameObject;
		}
		
		
		if (Application.loadedLevelName == "Level_02")
		{
			do
			{
				do
				{
					do
					{
						// Level_02 adds an outer rule: once the Car_B prefab has been spawned, any
						// draw whose name contains it is redrawn.
						do // dataset verification
						{
							IndexRaw = Random.Range(0, IndexLimit);
						}while(IndexRaw == PreviousObstacleIndex || ObstaclesB[IndexRaw].gameObject.tag == PreviousObstacleTag);
					
					}while (PreviousObstacleTag == "Climb" && ObstaclesB[IndexRaw].gameObject.tag == "Crouch");
				
				}while (PreviousObstacleTag == "Crouch" && ObstaclesB[IndexRaw].gameObject.tag == "Climb");

			}while (ObstaclesB[IndexRaw].gameObject.name.Contains(Level02_BannedElement01)); // Obstacle_02_Car_B_Collider
			
			PreviousObstacleIndex 	= IndexRaw;
			PreviousObstacleTag		= ObstaclesB[IndexRaw].gameObject.tag;
			
			ObstacleOffset += 66.00f;
			
			PreviousObstacleObj = Instantiate(ObstaclesB[IndexRaw], new Vector3(ObstacleOffset + OffsetPosition, ObstaclesB[IndexRaw].transform.position.y, ObstaclesB[IndexRaw].transform.position.z), ObstaclesB[IndexRaw].transform.rotation) as GameObject;
			
			if (PreviousObstacleObj.gameObject.name.Contains("Obstacle_02_Car_B_Collider"))
			{
				Level02_BannedElement01 = "Obstacle_02_Car_B_Collider";
			}
		}
		
		
		/// LEVEL 3 ///
		if (Application.loadedLevelName == "Level_03")
		{
			do
			{
				do
				{
					do
					{
						IndexRaw = Random.Range(0, IndexLimit);
						
					}while((IndexRaw == PreviousObstacleIndex || ObstaclesC[IndexRaw].gameObject.tag == PreviousObstacleTag ));
				
				}while (PreviousObstacleTag == "Climb" && ObstaclesC[IndexRaw].gameObject.tag == "Crouch");
				
			}while (PreviousObstacleTag == "Crouch" && ObstaclesC[IndexRaw].gameObject.tag == "Climb");
			
			PreviousObstacleIndex 	= IndexRaw;
			PreviousObstacleTag		= ObstaclesC[IndexRaw].gameObject.tag;
			
			ObstacleOffset += 66.00f;
			
			PreviousObstacleObj = Instantiate(ObstaclesC[IndexRaw], new Vector3(ObstacleOffset + OffsetPosition, ObstaclesC[IndexRaw].transform.position.y, ObstaclesC[IndexRaw].transform.position.z), ObstaclesC[IndexRaw].transform.rotation) as GameObject;
		}
		
		
		if (Application.loadedLevelName == "Level_04")
		{
			do
			{
				do
				{
					do
					{
						IndexRaw = Random.Range(0, IndexLimit);
						
					}while((IndexRaw == PreviousObstacleIndex || ObstaclesD[IndexRaw].gameObject.tag == PreviousObstacleTag ));
				
				}while (PreviousObstacleTag == "Climb" && ObstaclesD[IndexRaw].gameObject.tag == "Crouch");
				
			}while (PreviousObstacleTag == "Crouch" && ObstaclesD[IndexRaw].gameObject.tag == "Climb");
			
			PreviousObstacleIndex 	= IndexRaw;
			PreviousObstacleTag		= ObstaclesD[IndexRaw].gameObject.tag;
			
			ObstacleOffset += 66.00f;
			
			PreviousObstacleObj = Instantiate(ObstaclesD[IndexRaw], new Vector3(ObstacleOffset + OffsetPosition, ObstaclesD[IndexRaw].transform.position.y, ObstaclesD[IndexRaw].transform.position.z), ObstaclesD[IndexRaw].transform.rotation) as GameObject;
		}
	}
	
	/// <summary>
	/// Advances the item slot by 66 and draws a random product other than the last one, then limits
	/// each bonus kind to one per level.
	/// </summary>
	public void ItemsGenerator()
	{
		int IndexRaw = 0;
		bool ItemsVerification = true;
		
		ItemsOffset += 66.00f;
		
		do
		{
			IndexRaw = Random.Range(0, Items_Products.Length);
			
		}while(IndexRaw == PreviousProductIndex);
		
		PreviousProductIndex = IndexRaw;
		
		// Product Bonus Management
		if (Items_Products[IndexRaw].name.Contains("__Items_Product_12") || Items_Products[IndexRaw].name.Contains("__Items_Product_01"))
		{
			if (BonusLifeNbr > 0)
			{
				ItemsVerification = false;
			}
			else
			{
				ItemsVerification = true;
			}
			
			BonusLifeNbr += 1;
		}
		
		if (Items_Products[IndexRaw].name.Contains("__Items_Product_07") || Items_Products[IndexRaw].name.Contains("__Items_Product_02"))
		{
			if (BonusSpeedNbr > 0)
			{
				ItemsVerification = false;
			}
			else
			{
				ItemsVerification = true;
			}
			
			BonusSpeedNbr += 1;
		}
		
		if (Items_Products[IndexRaw].name.Contains("__Items_Product_11") || Items_Products[IndexRaw].name.Contains("__Items_Product_10"))
		{
			if (BonusShieldNbr > 0)
			{
				ItemsVerification = false;
			}
			else
			{
				ItemsVerification = true;
			}
			
			BonusShieldNbr += 1;
		}
		
		// Any product outside the three bonus pairs is always allowed.
		if (!Items_Products[IndexRaw].name.Contains("__Items_Product_12") && !Items_Products[IndexRaw].name.Contains("__Items_Product_01") && !Items_Products[IndexRaw].name.Contains("__Items_Product_07") && !Items_Products[IndexRaw].name.Contains("__Items_Product_02") && !Items_Products[IndexRaw].name.Contains("__Items_Product_11") && !Items_Products[IndexRaw].name.Contains("__Items_Product_10"))
		{
			ItemsVerification = true;
		}
		
		// When the draw is turned down a new index from 5 to 11 is drawn, but nothing is spawned
		// in this call, because the spawn below runs only when the flag is true.
		if (!ItemsVerification)
		{
			do
			{
				IndexRaw = Random.Range(5, Items_Products.Length); // take out the bonus / hard mode
				
			}while(IndexRaw == PreviousProductIndex);
		}
		
		if (ItemsVerification)
		{
			// After a Climb obstacle the item is raised to height 17 and moved 20 units ahead;
			// otherwise it sits at height 5 and 15 ahead, so slot -6 puts it at x 9.
			if (PreviousObstacleTag == "Climb")
			{
				Instantiate(Items_Products[IndexRaw], new Vector3(ItemsOffset + 20.00f, 17.00f, Items_Products[IndexRaw].transform.position.z), Items_Products[IndexRaw].transform.rotation);
			}
			else
			{
				Instantiate(Items_Products[IndexRaw], new Vector3(ItemsOffset + 15.00f, 5.00f, Items_Products[IndexRaw].transform.position.z), Items_Products[IndexRaw].transform.rotation);
			}
		}		
	}
	
	/// <summary>
	/// The GUI matrix scales the 1240 by 600 virtual layout to the screen, so on a 2480 by 1200
	/// display every rectangle is drawn at twice its size.
	/// </summary>
	private void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / standardResolution_04InstructionsX, Screen.height / standardResolution_04InstructionsY, 1));
		
		
		// CODE VALIDATION
		if (LevelFinish && DisplayCodeRequest)
		{
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / standardResolution_04InstructionsX, Screen.height / standardResolution_04InstructionsY, 1));
			
			// On Android and iPhone the field font is set to 10.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{		
				GUI_Style_A.fontSize = 10;
			}
			
			// The field sits at the centre of the virtual screen, at 620 by 300, is 300 by 20
			// units, and keeps at most 20 characters of BonusCode.
			BonusCode = GUI.TextField (new Rect ((standardResolution_04InstructionsX / 2), standardResolution_04InstructionsY / 2, 300, 20), BonusCode, 20, GUI_Style_A);
		}
	}
}
