/*
 * Plays the levels end to end on the stubbed engine and the in-memory game server with xUnit. The
 * tests check what the level scripts generate and how the player, HUD, end screens, bonus codes
 * and invitations behave. Tests load a scene through the shared Play helpers, drive it with key
 * presses, typed text, clicks and reported contacts, then advance frames and read texts, pictures,
 * flags and the server's recorded scores. Frame counts are game time at the stub's fixed 0.02 s
 * step, so a wait of 125 frames stands for 2.5 s. The tests share static engine, input, server and
 * culture state, which some of them change and set back.
 */
using System.Globalization;
using System.Linq;
using GameBackend;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	[Theory]
	[InlineData("Level_01", 50)]
	[InlineData("Level_02", 60)]
	[InlineData("Level_03", 70)]
	[InlineData("Level_04", 70)]
	public void LevelStartGeneratesObstaclesAndProductsByTheLevelsRules(string level, int count)
	{
		// Generation is repeated for five seeds, so a rule that holds for only some random draws
		// fails here.
		for (int seed = 1; seed <= 5; seed++)
		{
			Start(level, seed);
			string[] tags = Obstacles().Select(obstacle => obstacle.tag).ToArray();
			Assert.Equal(count, tags.Length);
			for (int i = 1; i < tags.Length; i++)
			{
				Assert.NotEqual(tags[i - 1], tags[i]);
				// A Climb obstacle must never sit next to a Crouch one in either order, and no tag
				// may repeat back to back.
				Assert.False(tags[i - 1] + tags[i] == "ClimbCrouch" || tags[i - 1] + tags[i] == "CrouchClimb");
			}
			// Only Level_02 limits Obstacle_02_Car_B, to one. For the other levels the bound is
			// the obstacle count itself, so it never fails.
			Assert.True(Obstacles().Count(obstacle => obstacle.name.StartsWith("Obstacle_02_Car_B")) <= (level == "Level_02" ? 1 : count));
			string[] products = Engine.Objects.Where(found => found.name.StartsWith("__Items_Product_")).Select(found => found.name).ToArray();
			Assert.NotEmpty(products);
			foreach (string[] bonus in new[] { new[] { "_01", "_12" }, new[] { "_02", "_07" }, new[] { "_10", "_11" } })
			{
				// The "(" pins the number to the end of the name before the clone suffix, as in
				// __Items_Product_01(Clone). At most one product of each pair may appear in a
				// level.
				Assert.True(products.Count(name => name.Contains(bonus[0] + "(") || name.Contains(bonus[1] + "(")) <= 1);
			}
		}
	}

	[Fact]
	public void AKeyStartsTheRunTheHudMovesAndPauseStopsTheTimer()
	{
		Start("Level_01");
		Assert.Equal("", Text("HUD_Timer"));
		Program.Press(KeyCode.P);
		Frames(101);
		// At the stub's 0.02 s per frame, two seconds are 100 frames. The winning test reaches
		// 100% after about 60 s (3002 frames), and 2 s of 60 is 3.3%, shown as 3%.
		Assert.Equal("02.00", Text("HUD_Timer"));
		Assert.Equal("3%", Text("Percent"));
		Assert.Equal("0 Pt", Text("HUD_Score"));
		string light = Picture("PoliceLight");
		Frames(3);
		Assert.NotEqual(light, Picture("PoliceLight"));
		Input.Type("7");
		Frames(1);
		// Text typed during a run reaches no bonus code field, and OnGUI draws nothing while the
		// level runs.
		Assert.Equal("", Level.BonusCode);
		Assert.Empty(GUI.Drawn);

		Click("UI_Pause_Menu");
		Assert.Equal("UI_Pause_Menu_Actif", Picture("UI_Pause_Menu"));
		string timer = Text("HUD_Timer");
		float x = Player.transform.position.x;
		Frames(50);
		Assert.Equal(timer, Text("HUD_Timer"));
		// While paused neither the timer nor the player's x position moves.
		Assert.Equal(x, Player.transform.position.x);
		Click("UI_Pause_Menu");
		Assert.Equal("UI_Pause_Menu_Inactif", Picture("UI_Pause_Menu"));
		Frames(5);
		Assert.NotEqual(timer, Text("HUD_Timer"));
	}

	[Fact]
	public void ThePlayerJumpsLandsCrouchesAndSwitchesSuperMode()
	{
		Start("Level_01");
		Program.Press(KeyCode.Space);
		Assert.True(Hero.JumpActive);
		Engine.Contact(Player, GameObject.FindWithTag("Ground"));
		Assert.True(Hero.RunActive && !Hero.JumpActive);

		Input.Press(KeyCode.DownArrow);
		Frames(1);
		Assert.True(Hero.CrouchActive);
		GameObject awning = new GameObject("Awning");
		awning.AddComponent<Collider>();
		// A one-unit collider box placed one unit above the crouch linecast start, and parented to
		// the player so it stays overhead. Physics.Linecast finds it, so releasing DownArrow must
		// not end the crouch for the 40 frames that follow.
		awning.transform.position = Hero.CrouchLinecastStartA.transform.position + Vector3.up;
		awning.transform.parent = Player.transform;
		Frames(1);
		Input.Release(KeyCode.DownArrow);
		Frames(40);
		Assert.True(Hero.CrouchActive);
		Object.Destroy(awning);
		// With the awning gone, 20 frames are enough for the crouch to end and the run to resume.
		Frames(20);
		Assert.True(Hero.RunActive && !Hero.CrouchActive);

		Click("__Mobile_Jump_Btn");
		Assert.True(Hero.JumpActive);
		Assert.Equal("__Mobile_Jump_Btn_OnHover", Picture("__Mobile_Jump_Btn"));
		Engine.Contact(Player, GameObject.FindWithTag("Ground"));
		Input.mousePosition = Program.Over("__Mobile_Crouch_Btn");
		Input.Press(KeyCode.Mouse0);
		Frames(1);
		Assert.True(Hero.CrouchActive);
		// Moving the pointer off the button ends the crouch on the next frame while Mouse0 is
		// still held. The check below runs before any frame follows the release.
		Input.mousePosition = Vector3.zero + Vector3.up * 300;
		Frames(1);
		Input.Release(KeyCode.Mouse0);
		Assert.True(Hero.RunActive && !Hero.CrouchActive);

		Program.Press(KeyCode.O);
		Assert.True(Hero.SuperMode);
		Assert.Equal(30, Hero.PlayerSpeed);
		Program.Press(KeyCode.P);
		Assert.False(Hero.SuperMode);
		Assert.Equal(25, Hero.PlayerSpeed);
		Program.Press(KeyCode.O);
		// Super mode ends by itself within 501 frames, about 10 s, and the speed drops back from
		// 30 to 25.
		Frames(501);
		Assert.False(Hero.SuperMode);
		Assert.Equal(25, Hero.PlayerSpeed);
	}

	[Fact]
	public void ObstaclesMakeThePlayerFallBlockClimbAndCrouch()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		Meet("Waiter");
		Assert.True(Hero.FallActive && !Hero.GoForward);
		Frames(77);
		Assert.True(Hero.RunActive);

		Meet("Blocker");
		Assert.True(Hero.BlockedActive);
		Assert.Equal("Blocked", Player.renderer.material.mainTexture.name);
		Program.Press(KeyCode.Space);
		Assert.True(Hero.AvoidActive);
		Frames(23);
		Assert.True(Hero.RunActive);
		// Pressing Space before meeting a Blocker avoids it without being blocked first.
		Program.Press(KeyCode.Space);
		Meet("Blocker");
		Assert.True(Hero.AvoidActive && !Hero.BlockedActive);
		Frames(23);

		GameObject climbed = Meet("Climb");
		Assert.True(Hero.HitActive);
		// A Climb obstacle adds two letters to HitCounter, where a Crouch obstacle adds one.
		Assert.Equal("AA", Level.MAC.HitCounter);
		Frames(125);
		Assert.True(Hero.GripActive && !Player.collider.enabled);
		Frames(30);
		Assert.True(Player.transform.position == Hero.GripLocation.transform.position);
		Vector3 stand = Hero.StandLocation.transform.position;
		Program.Press(KeyCode.Space);
		Assert.True(Hero.ClimbActive);
		Frames(73);
		Assert.True(Player.transform.position == stand);
		Assert.True(Hero.RunActive && Player.collider.enabled && Hero.StandLocation == null);
		Engine.Separate(Player, climbed);
		// When the player leaves the climbed obstacle, a downward velocity of 35 is set.
		Assert.True(Player.rigidbody.velocity == -Vector3.up * 35);

		// HitCounter is cleared so that the next hit is not the third. With Space pressed before
		// meeting the Climb, the player grips at once without a hit.
		Level.MAC.HitCounter = string.Empty;
		Program.Press(KeyCode.Space);
		GameObject climb = Meet("Climb");
		Assert.True(Hero.GripActive);
		Assert.True(Player.transform.position == GameObject.Find(climb.name.Replace("Collider", "Grip")).transform.position);
	}

	[Fact]
	public void ACrouchObstacleHitsThenCrouchesAndShieldAndSuperModeTakeTheHits()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		Meet("Crouch");
		Assert.True(Hero.HitActive);
		Assert.Equal("A", Level.MAC.HitCounter);
		Frames(125);
		Assert.True(Hero.CrouchActive && Hero.GoForward);

		// A shield takes one hit and switches off, and super mode lets a Waiter neither hit nor
		// fell the player.
		Hero.ShieldModeEffect.active = true;
		Meet("Waiter");
		Assert.Equal("A", Level.MAC.HitCounter);
		Assert.False(Hero.ShieldModeEffect.active);
		Frames(80);
		Program.Press(KeyCode.O);
		Meet("Waiter");
		Assert.Equal("A", Level.MAC.HitCounter);
		Assert.False(Hero.FallActive);
	}

	[Fact]
	public void ThreeHitsEndTheLevelLost()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		GameObject shadow = GameObject.Find("Shadow");
		string[] bars = { "HealthBar_2", "HealthBar_1" };
		foreach (string bar in bars)
		{
			Meet("Waiter");
			Frames(1);
			Assert.Equal(bar, Picture("HealthBar"));
			// 80 frames let the fall end before the next hit. The health bar goes from HealthBar_2
			// to HealthBar_1, and the third hit ends the level.
			Frames(80);
		}
		Meet("Waiter");
		Frames(2);
		Assert.True(Level.LevelFinish && Hero.ArrestedActive);
		Assert.Null(Picture("HealthBar"));
		Assert.StartsWith("Arrested_", Player.renderer.material.mainTexture.name);
		Frames(150);
		Assert.True(Level.EndingGameLooseGrp.active);
		Assert.False(Level.EndingGameScore.active);
		Frames(110);
		Assert.Equal("0 Pt", Text("__Ending_Game_Score"));
		Assert.StartsWith("Quad_", Picture("__Ending_Game_Quad"));
		// Player and shadow compare equal to null once destroyed, which is how the level's end is
		// seen to remove them.
		Assert.True(Player == null && shadow == null);
	}

	[Fact]
	public void ProductsGivePointsLifeSpeedAndShieldWithTheirEffects()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		Product(3);
		Assert.Equal(100, Level.MAC.Score);
		// Picking up a product records one entry in __Sval besides the 100 points.
		Assert.Equal(1, Level.MAC.__Sval.Length);
		GameObject effect = GameObject.Find("Bonus_Points_Effect(Clone)");
		Assert.Equal(200, effect.rigidbody.velocity.y);
		Frames(10);
		Assert.Equal("Bonus_Points_Effect_03", effect.renderer.material.mainTexture.name);
		Assert.NotNull(GameObject.Find("Item_Vanish_Effect(Clone)"));

		Meet("Waiter");
		Product(1);
		// A life product after a hit empties HitCounter again.
		Assert.Equal("", Level.MAC.HitCounter);
		Assert.NotNull(GameObject.Find("Bonus_Life_Effect(Clone)"));
		Frames(80);
		Product(7);
		Assert.True(Hero.SuperMode);
		Assert.Equal(30, Hero.PlayerSpeed);
		Product(10);
		Assert.True(Hero.ShieldModeEffect.active);
		Assert.Equal(100, Level.MAC.Score);
		Frames(1);
		Assert.Null(GameObject.Find("__Items_Product_10(Clone)"));
	}

	[Theory]
	[InlineData(".")]
	[InlineData(",")]
	public void RunningToTheEndWinsAndSendsTheScore(string decimalSeparator)
	{
		// The level runs under a culture whose decimal separator is a dot and then one whose
		// separator is a comma. The expected Time removes only dots from __Tval before int.Parse,
		// so __Tval must hold a dot, or no separator, even under the comma culture.
		CultureInfo culture = CultureInfo.CurrentCulture, device = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		device.NumberFormat.NumberDecimalSeparator = decimalSeparator;
		CultureInfo.CurrentCulture = device;
		Start("Level_01");
		Program.Press(KeyCode.P);
		Frames(3002);
		Assert.True(Level.LevelFinish);
		Assert.Equal("100%", Text("Percent"));
		// Exactly one score reaches the server. It has 0 points, since no product was taken, and
		// level 1.
		GameServer.Score sent = Assert.Single(Server.Scores);
		Assert.Equal(0, sent.Points);
		Assert.Equal(1, sent.Level);
		Assert.Equal(int.Parse(Level.MAC.__Tval.Replace(".", "")), sent.Time);
		CultureInfo.CurrentCulture = culture;
		Frames(155);
		Assert.True(Level.EndingGameWinGrp.active);
		Assert.Contains("suivant", GUI.Drawn);
		Frames(100);
		Assert.Equal("0 Pt", Text("__Ending_Game_Score"));
		Click("__Ending_Game_Btn_Next");
		Assert.True(Level.EndingGameWinInsertCodeGrp.active && Level.DisplayCodeRequest);
		Frames(1);
		// After the Next click, OnGUI draws the empty code field and three buttons, in this order.
		Assert.Equal(new[] { "", "suivant", "menu", "rejouer" }, GUI.Drawn);
	}

	[Theory]
	[InlineData("Level_01", "__Ending_Game_Btn_Continue", "Level_02")]
	[InlineData("Level_04", "__Ending_Game_Btn_Continue", "Main_Menu")]
	[InlineData("Level_03", "__Ending_Game_Btn_Play_Again", "Level_03")]
	[InlineData("Level_02", "__Ending_Game_Btn_Main_Menu", "Main_Menu")]
	public void EndButtonsLoadTheirScene(string level, string button, string next)
	{
		Start(level);
		Win();
		Click("__Ending_Game_Btn_Next");
		Frames(1);
		Click(button);
		Assert.Equal(next, Application.loadedLevelName);
		// MenuDisplay is MainMenu when the end button leads to Main_Menu, and LevelsScreen when it
		// leads to a level. The check below runs only when the scene loaded is a level, where
		// LevelFinish must be false again.
		Assert.Equal(next == "Main_Menu" ? "MainMenu" : "LevelsScreen", Game_Core_Manager.Instance.MenuDisplay);
		Assert.False(next != "Main_Menu" && Level.LevelFinish);
	}

	[Fact]
	public void InGameButtonsGoBackToTheMenuAndSwitchTheSound()
	{
		Start("Level_01");
		Click("UI_Sound");
		Assert.Equal("UI_Sound_On_OnNormal", Picture("UI_Sound"));
		Assert.True(new[] { "AmbientSound", "FxSound", "PoliceSound" }.All(name => GameObject.Find(name).GetComponent<AudioSource>().mute));
		Click("UI_Sound");
		Assert.Equal("UI_Sound_Off_OnNormal", Picture("UI_Sound"));
		Assert.True(new[] { "AmbientSound", "FxSound", "PoliceSound" }.All(name => !GameObject.Find(name).GetComponent<AudioSource>().mute));
		Click("UI_Back_Menu");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.Equal("MainMenu", Game_Core_Manager.Instance.MenuDisplay);
	}

	[Fact]
	public void ABonusCodeIsRefusedOrOpensTheNextLevelWithAThousandPoints()
	{
		Start("Level_01");
		Win();
		Click("__Ending_Game_Btn_Next");
		Input.Type("999");
		Frames(1);
		// A server that gives no answer makes the WWW request fail. The level must then not stay
		// waiting for the verification before the real server is put back.
		WWW.Server = (url, form) => null;
		Click("__Ending_Game_Btn_Submit_Code");
		WWW.Server = Server.Answer;
		Assert.False(Level.WaitCodeVerification);
		Click("__Ending_Game_Btn_Submit_Code");
		Frames(1);
		Assert.Equal("__Ending_Game_Submit_Code_Invalide", Picture("__Ending_Game_Submit_Code_Validity"));

		Server.AcceptCode("4321");
		// The code field is emptied first, because typed text is added to the field's current text
		// and would follow the refused 999.
		Level.BonusCode = string.Empty;
		Input.Type("4321");
		Frames(1);
		// The object is held before the click because a valid code loads Level_02 and Find would
		// then search the new scene.
		GameObject validity = GameObject.Find("__Ending_Game_Submit_Code_Validity");
		Click("__Ending_Game_Btn_Submit_Code");
		Frames(1);
		Assert.Equal("__Ending_Game_Submit_Code_Valide", validity.guiTexture.texture.name);
		Assert.Equal("Level_02", Application.loadedLevelName);
		Frames(1);
		Assert.Equal(1000, Level.MAC.Score);
		Assert.Equal("1000", Text("HUD_Score"));
	}

	[Fact]
	public void InvitedFriendsGiveFiftyPointsEachThatPassTheScoreCheck()
	{
		Start();
		Server.Invitations = 3;
		Application.LoadLevel("Level_01");
		Frames(2);
		// Three invited friends give 50 points each, 150 in total, two frames after the level
		// loads.
		Assert.Equal(150, Level.MAC.Score);
		Win();
		Assert.Equal(150, Assert.Single(Server.Scores).Points);
		Click("__Ending_Game_Btn_Next");
		Server.AcceptCode("4321");
		Input.Type("4321");
		Frames(1);
		Click("__Ending_Game_Btn_Submit_Code");
		Frames(2);
		// The accepted code adds 1000 to the 150 from invitations. The next win sends that 1150 as
		// the latest score.
		Assert.Equal(1150, Level.MAC.Score);
		Win();
		Assert.Equal(1150, Server.Scores.Last().Points);
	}
}
