// The host's scene builders: what Unity would load from the scene and prefab files, built in code,
// with only the objects, tags and fields that the scripts find or are given. Missing art is a
// blank Texture2D with a name.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	// The scene's MAC values (children of __Game_Core_Manager); the game server stand-in gets them too.
	public const int MACR1 = 3, MACR2 = 7, MACR3 = 5, MACK = 47;
	/// <summary>
	/// Program passes only MACK, MACS, MACCT and MACCF to the server; the R values and MACSF are
	/// only placed in the scene by BuildMainMenu.
	/// </summary>
	public const string MACS = "7009", MACSF = "MAC", MACCT = "1", MACCF = "0";

	// Where each button stands on the screen (x, y as fractions of the screen).
	static readonly Dictionary<string, Vector3> places = new Dictionary<string, Vector3>
	{
		{ "__Ending_Game_Btn_Next", new Vector3(0.45f, 0.1f, 0) },
		{ "__Ending_Game_Btn_Continue", new Vector3(0.6f, 0.1f, 0) },
		{ "__Ending_Game_Btn_Main_Menu", new Vector3(0.3f, 0.1f, 0) },
		{ "__Ending_Game_Btn_Play_Again", new Vector3(0.45f, 0.25f, 0) },
		{ "__Ending_Game_Btn_Submit_Code", new Vector3(0.6f, 0.25f, 0) },
		{ "__Ending_Game_Submit_Code_Validity", new Vector3(0.75f, 0.25f, 0) },
		{ "__Mobile_Jump_Btn", new Vector3(0.85f, 0.05f, 0) },
		{ "__Mobile_Crouch_Btn", new Vector3(0.02f, 0.05f, 0) },
		{ "UI_Back_Menu", new Vector3(0.02f, 0.85f, 0) },
		{ "UI_Pause_Menu", new Vector3(0.15f, 0.85f, 0) },
		{ "UI_Sound", new Vector3(0.28f, 0.85f, 0) },
	};

	/// <summary>
	/// Each obstacle template's name and the tag it gets; names ending in _Collider also get an
	/// ID_Renaming with Grip and Stand children in RegisterPrefabs.
	/// </summary>
	static readonly Dictionary<string, string> obstacles = new Dictionary<string, string>
	{
		{ "Obstacle_01_Garbage_A", "Blocker" }, { "Obstacle_01_Garbage_B", "Blocker" }, { "Obstacle_01_Garbage_C", "Blocker" },
		{ "Obstacle_02_Car_A", "Blocker" }, { "Obstacle_02_Car_B_Collider", "Climb" }, { "Obstacle_02_Car_C_Collider", "Climb" },
		{ "Obstacle_03_Container_A_Collider", "Climb" }, { "Obstacle_04_Site_A", "Waiter" },
		{ "Obstacle_05_Shop_A_Collider", "Climb" }, { "Obstacle_05_Shop_B_Collider", "Climb" }, { "Obstacle_05_Shop_C_Collider", "Climb" },
		{ "Obstacle_06_Grid_A", "Crouch" }, { "Obstacle_06_Grid_B", "Crouch" }, { "Obstacle_06_Grid_C", "Crouch" },
		{ "Obstacle_07_Sunshade_A", "Crouch" }, { "Obstacle_07_Sunshade_B", "Crouch" }, { "Obstacle_08_Taft_Panel_A", "Waiter" },
		{ "Obstacle_09_Wires_A", "Crouch" }, { "Obstacle_09_Wires_B", "Crouch" }, { "Obstacle_10_Station_A_Collider", "Climb" },
		{ "Obstacle_11_Water", "Waiter" },
	};

	public static void Register()
	{
		// Templates are made once per Register call, before any scene builder runs, so all four
		// levels share the same templates.
		RegisterPrefabs();
		Engine.AddScene("Main_Menu", BuildMainMenu);
		// All four levels share BuildLevel, so nothing in a built level depends on its name;
		// scenes are added in the order Main_Menu, then Level_01 to Level_04.
		foreach (string level in new[] { "Level_01", "Level_02", "Level_03", "Level_04" })
		{
			Engine.AddScene(level, BuildLevel);
		}
	}

	static Texture2D Art(string name)
	{
		// A blank texture that carries only a name, which is what Show prints for textures and
		// renderers.
		return new Texture2D { name = name };
	}

	static Texture2D[] Frames(string name, int count)
	{
		Texture2D[] frames = new Texture2D[count];
		for (int i = 0; i < count; i++)
		{
			// Numbering starts at zero with two digits: Frames("Quad", 42) gives Quad_00 to
			// Quad_41, and Frames("Hit", 100) ends at Hit_99; a count above 100 would add
			// three-digit names.
			frames[i] = Art(name + "_" + i.ToString("00"));
		}
		return frames;
	}

	static GameObject Make(string name, float x, float y, GameObject parent)
	{
		GameObject made = new GameObject(name);
		// With a parent, x and y are offsets from it and z is always 0: the Player is at y
		// 0.521747, so Crouch_Linecast_Start_A at (-1, 7) lands at (-1, 7.521747, 0).
		if (parent != null)
		{
			x += parent.transform.position.x;
			y += parent.transform.position.y;
			made.transform.parent = parent.transform;
		}
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}

	static GameObject Picture(string name, float x, float y, string texture, GameObject parent)
	{
		GameObject picture = Make(name, x, y, parent);
		GUITexture guiTexture = picture.AddComponent<GUITexture>();
		guiTexture.texture = Art(texture);
		// Every picture gets the same 100 by 50 pixel inset, the rectangle whose centre
		// Program.Over aims at.
		guiTexture.pixelInset = new Rect(0, 0, 100, 50);
		return picture;
	}

	static GameObject Button(string name, string texture, GameObject parent)
	{
		// A name missing from places throws KeyNotFoundException; unlike the level's GUI_Resize
		// pictures, buttons also get an Animation.
		GameObject button = Picture(name, places[name].x, places[name].y, texture, parent);
		button.AddComponent<Animation>();
		return button;
	}

	static GameObject Label(string name)
	{
		GameObject label = Make(name, 0, 0, null);
		label.AddComponent<GUIText>();
		return label;
	}

	static GameObject Group(string name, params string[] buttons)
	{
		GameObject group = Make(name, 0, 0, null);
		foreach (string button in buttons)
		{
			Button(button, button, group);
		}
		// The whole group starts inactive, and GameObject.Find skips inactive objects, so its
		// buttons cannot be found by name until the group is activated.
		group.SetActiveRecursively(false);
		return group;
	}

	static AudioSource Sound(string name)
	{
		return Make(name, 0, 0, null).AddComponent<AudioSource>();
	}

	static void BuildMainMenu()
	{
		// If a __Game_Core_Manager is still found active when the menu is reloaded, no second one
		// is built; the other menu objects are built on every load.
		if (GameObject.Find("__Game_Core_Manager") == null)
		{
			GameObject core = Make("__Game_Core_Manager", 0, 0, null);
			core.AddComponent<Game_Core_Manager>();
			string[] tags = { "MACR1", "MACR2", "MACR3", "MACK", "MACS", "MACSF", "MACCT", "MACCF" };
			string[] values = { MACR1.ToString(), MACR2.ToString(), MACR3.ToString(), MACK.ToString(), MACS, MACSF, MACCT, MACCF };
			for (int i = 0; i < tags.Length; i++)
			{
				// Each MAC value becomes a child named by its value and tagged with its key, for
				// example a child named "47" tagged MACK and one named "7009" tagged MACS.
				Make(values[i], 0, 0, core).tag = tags[i];
			}
		}
		Make("Main_Menus", 0, 0, null).AddComponent<Main_Menus>();
		Make("GUI_Menu_Text", 0, 0, null).AddComponent<GUI_Menu_Text>().TextStyle = new GUIStyle();
		Make("Main", 0, 0, null).AddComponent<Main>();
		Make("Game_Screen_03", 0, 0, null).AddComponent<Animation>();
		Make("Game_Screen_07", 0, 0, null).AddComponent<Animation>();

		Dock_Animation dock = Make("Dock", 0, 0, null).AddComponent<Dock_Animation>();
		// RefHolder, DockElements and DockStateActive are parallel arrays of 12, one entry per
		// slot; DockStateActive starts all false.
		dock.RefHolder = new GameObject[12];
		dock.DockElements = new GameObject[12];
		dock.DockStateActive = new bool[12];
		for (int i = 0; i < 12; i++)
		{
			// Slots step 0.065 of the screen width from 0.1, so slot 12 (i = 11) sits at 0.1 + 11
			// × 0.065 = 0.815; products step 10 units in x, from Dock_Product_01 at 0 to
			// Dock_Product_12 at 110.
			dock.RefHolder[i] = Picture("Dock_Slot_" + (i + 1).ToString("00"), 0.1f + i * 0.065f, 0.05f, "Dock_Slot", null);
			dock.DockElements[i] = Make("Dock_Product_" + (i + 1).ToString("00"), i * 10, 0, null);
			dock.DockElements[i].AddComponent<Animation>();
		}
		dock.IntialSize = new Vector3(1, 1, 1);
		dock.SizeA = new Vector3(2, 2, 2);
		dock.SizeB = new Vector3(1.6f, 1.6f, 1.6f);
		dock.SizeC = new Vector3(1.3f, 1.3f, 1.3f);
		dock.SizeD = new Vector3(1.1f, 1.1f, 1.1f);
		dock.PosA = new Vector3(0, 6, 0);
		dock.PosB = new Vector3(0, 4, 0);
		dock.PosC = new Vector3(0, 2, 0);
		dock.PosD = new Vector3(0, 1, 0);
		dock.ProductName = Label("ProductName");
		dock.ProductBonus = Label("ProductBonus");

		// Nine rows, User_0 to User_8, each a picture and three labels; the avatars step 0.08 down
		// from y 0.9, so User_8 sits at 0.26.
		for (int i = 0; i < 9; i++)
		{
			Picture("User_" + i + "_Avatar", 0.05f, 0.9f - i * 0.08f, "Avatar", null);
			Label("User_" + i + "_Name");
			Label("User_" + i + "_Score");
			Label("User_" + i + "_Rank");
		}
	}

	static void BuildLevel()
	{
		Game_Level_Manager manager = Make("__Game_Level_Manager", 0, 0, null).AddComponent<Game_Level_Manager>();
		manager.GUI_Style_A = new GUIStyle();
		manager.GUI_Style_B = new GUIStyle();
		manager.Cursor = Art("Cursor");
		manager.HealthBar = Picture("HealthBar", 0.02f, 0.7f, "HealthBar_3", null);
		manager.HealthBar3T = Art("HealthBar_3");
		manager.HealthBar2T = Art("HealthBar_2");
		manager.HealthBar1T = Art("HealthBar_1");
		manager.PoliceLightGUI = Picture("PoliceLight", 0.9f, 0.7f, "PoliceLight_00", null);
		manager.PoliceLightFrames = Frames("PoliceLight", 10);
		// The win and lose groups, like the two insert-code groups, reuse the same button names,
		// so several objects share a name, and Find returns the first active one in
		// Engine.objects.
		manager.EndingGameWinGrp = Group("__Ending_Game_Win_Grp", "__Ending_Game_Btn_Next");
		manager.EndingGameLooseGrp = Group("__Ending_Game_Loose_Grp", "__Ending_Game_Btn_Next");
		manager.EndingGameWinInsertCodeGrp = Group("__Ending_Game_Insert_Code_Win", "__Ending_Game_Btn_Continue", "__Ending_Game_Btn_Main_Menu",
			"__Ending_Game_Btn_Play_Again", "__Ending_Game_Btn_Submit_Code", "__Ending_Game_Submit_Code_Validity");
		manager.EndingGameLooseInsertCodeGrp = Group("__Ending_Game_Insert_Code_Loose", "__Ending_Game_Btn_Main_Menu",
			"__Ending_Game_Btn_Play_Again", "__Ending_Game_Btn_Submit_Code", "__Ending_Game_Submit_Code_Validity");
		manager.EndingGameScore = Label("__Ending_Game_Score");
		manager.EndingGameScore.active = false;
		manager.EndingGameQuad = Picture("__Ending_Game_Quad", 0.4f, 0.4f, "Quad_00", null);
		manager.EndingGameQuad.active = false;
		manager.QuadAnimFrames = Frames("Quad", 42);
		GUI_Level_Text levelText = Make("GUI_Level_Text", 0, 0, null).AddComponent<GUI_Level_Text>();
		levelText.TextStyleLvl = new GUIStyle();
		levelText.TextStyleLvl1 = new GUIStyle();

		Make("Main Camera", 0, 10, null).tag = "MainCamera";
		GameObject ground = Make("Ground", 0, -1, null);
		ground.tag = "Ground";
		ground.AddComponent<Collider>();
		Label("HUD_Timer");
		Label("HUD_Score");
		Label("Percent");
		Make("Level_Progress_Bar", 0, -0.008f, null);
		foreach (string button in new[] { "__Mobile_Jump_Btn", "__Mobile_Crouch_Btn", "UI_Back_Menu", "UI_Pause_Menu", "UI_Sound" })
		{
			// UI_Pause_Menu gets UI_Pause_Menu_Inactif, UI_Sound gets UI_Sound_Off_OnNormal, and
			// every other name gets itself plus _OnNormal, as in __Mobile_Jump_Btn_OnNormal.
			string texture = button == "UI_Pause_Menu" ? "UI_Pause_Menu_Inactif" : (button == "UI_Sound" ? "UI_Sound_Off" : button) + "_OnNormal";
			// These are plain pictures with GUI_Resize rather than Buttons, so they carry no
			// Animation and are active from the start.
			Picture(button, places[button].x, places[button].y, texture, null).AddComponent<GUI_Resize>();
		}
		Sound("AmbientSound");
		AudioSource fxSound = Sound("FxSound");
		Sound("PoliceSound");

		GameObject player = Make("Player", 0, 0.521747f, null);
		player.tag = "Player";
		// The rotation (0, 1, 0, 0) turns the player half a turn about y; with the stub's
		// Quaternion product, Translate(1, 0, 0) then moves the player by (-1, 0, 0).
		player.transform.rotation = new Quaternion(0, 1, 0, 0);
		Char_Controller controller = player.AddComponent<Char_Controller>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Renderer>();
		controller.BlockedNormalMode = Art("Blocked");
		controller.BlockedSuperMode = Art("Super_Blocked");
		// Each frame count fixes a name range, for example Idle_00 to Idle_28 and Climb_00 to
		// Climb_59.
		controller.IdleFrames = Frames("Idle", 29);
		controller.RunFrames = Frames("Run", 16);
		controller.JumpFrames = Frames("Jump", 41);
		controller.AvoidFrames = Frames("Avoid", 19);
		controller.CrouchFrames = Frames("Crouch", 16);
		controller.ClimbFrames = Frames("Climb", 60);
		controller.FallFrames = Frames("Fall", 61);
		controller.HitFrames = Frames("Hit", 100);
		controller.ArrestedFrames = Frames("Arrested", 24);
		controller.SuperRunFrames = Frames("Super_Run", 10);
		controller.SuperJumpFrames = Frames("Super_Jump", 36);
		controller.SuperAvoidFrames = Frames("Super_Avoid", 17);
		controller.SuperCrouchFrames = Frames("Super_Crouch", 10);
		controller.SuperClimbFrames = Frames("Super_Climb", 60);
		controller.SuperModeEffectFrames = Frames("Super_Mode_Effect", 11);
		controller.CrouchLinecastStartA = Make("Crouch_Linecast_Start_A", -1, 7, player);
		controller.CrouchLinecastEndA = Make("Crouch_Linecast_End_A", -1, 9, player);
		controller.CrouchLinecastStartB = Make("Crouch_Linecast_Start_B", 1, 7, player);
		controller.CrouchLinecastEndB = Make("Crouch_Linecast_End_B", 1, 9, player);
		// The effect objects sit at the player's position and move with it as children; the shield
		// and super-mode effects start inactive, and only the super-mode effect has a Renderer.
		controller.DustEffect = Make("Dust_Effect", 0, 0, player);
		controller.ShieldModeEffect = Make("Shield_Effect", 0, 0, player);
		controller.ShieldModeEffect.active = false;
		controller.SuperModeEffect = Make("Super_Mode_Effect", 0, 0, player);
		controller.SuperModeEffect.AddComponent<Renderer>();
		controller.SuperModeEffect.active = false;
		controller.FxSound = fxSound;
		controller.JumpSound = new AudioClip { name = "Jump" };
		controller.HitSound = new AudioClip { name = "Hit" };

		Make("Shadow", 0, 0, null).AddComponent<Shadow_Pos>();
	}

	static void RegisterPrefabs()
	{
		// Effects are built before products because each product is given the five effect
		// templates.
		string[] effectNames = { "Item_Vanish_Effect", "Bonus_Points_Effect", "Bonus_Shield_Effect", "Bonus_Speed_Effect", "Bonus_Life_Effect" };
		GameObject[] effects = new GameObject[effectNames.Length];
		for (int i = 0; i < effects.Length; i++)
		{
			effects[i] = Make(effectNames[i], 0, 0, null);
			effects[i].AddComponent<Rigidbody>();
			effects[i].AddComponent<Renderer>();
			effects[i].AddComponent<Product_Effect_Anim>().ProductEffect = Frames(effectNames[i], 23);
			Resources.Add(effectNames[i], effects[i]);
		}
		// Products __Items_Product_01 to __Items_Product_12 all share the same five effect
		// templates, taken in effectNames order, from index 0, Item_Vanish_Effect, to index 4,
		// Bonus_Life_Effect.
		for (int i = 1; i <= 12; i++)
		{
			string name = "__Items_Product_" + i.ToString("00");
			GameObject product = Make(name, 0, 0, null);
			product.AddComponent<Collider>().isTrigger = true;
			Products_Activity activity = product.AddComponent<Products_Activity>();
			activity.ItemVanishEffect = effects[0];
			activity.BonusPointsEffect = effects[1];
			activity.BonusShiedEffect = effects[2];
			activity.BonusSpeedEffect = effects[3];
			activity.BonusLifeEffect = effects[4];
			Resources.Add(name, product);
		}
		foreach (KeyValuePair<string, string> entry in obstacles)
		{
			GameObject obstacle = Make(entry.Key, 0, 0, null);
			obstacle.tag = entry.Value;
			obstacle.AddComponent<Collider>();
			// For a name like Obstacle_02_Car_B_Collider, the children are Obstacle_02_Car_B_Grip
			// at (-4, 8) and Obstacle_02_Car_B_Stand at (4, 16), offsets from the obstacle at the
			// origin.
			if (entry.Key.EndsWith("_Collider"))
			{
				ID_Renaming renaming = obstacle.AddComponent<ID_Renaming>();
				renaming.ChildA = Make(entry.Key.Replace("Collider", "Grip"), -4, 8, obstacle);
				renaming.ChildB = Make(entry.Key.Replace("Collider", "Stand"), 4, 16, obstacle);
			}
			Resources.Add(entry.Key, obstacle);
		}
	}
}
