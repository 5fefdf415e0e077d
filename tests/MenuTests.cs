/*
 * Exercises the menus through the Play helpers. Each test calls Start for a fresh scene 0 with a
 * new server and seed, then sets menu state, input or user fields on the singleton managers. It
 * advances frames and checks what the server kept, GUI texts and textures, dock scales and the
 * drawn button labels. Registration and ranking go through Game_Core_Manager web-service calls
 * that Play.Server answers, while the MAC tests call its encoding methods directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void RegistrationSendsTheUsersFieldsAndTheServerKeepsThem()
	{
		Start();
		Main_Menus.Instance.UserName = "Amira";
		Main_Menus.Instance.UserCIN = "09876543";
		Main_Menus.Instance.UserTel = "20123456";
		Main_Menus.Instance.UserMail = "amira@example.com";
		Game_Core_Manager.Instance.InscriptionWebService();
		// Start sets no UserFbID, and the registration is looked up under the key "null".
		var kept = Server.Registrations["null"];
		Assert.Equal(new[] { "Amira", "09876543", "20123456", "amira@example.com" }, new[] { kept["name"], kept["cin"], kept["tel"], kept["mail"] });
	}

	[Fact]
	public void TheRankingComesFromTheServerAndFillsTheRowsFromTheWindowIndex()
	{
		Start();
		Game_Core_Manager core = Game_Core_Manager.Instance;
		// Three users register and each wins Level_01 after picking up one, two or three of
		// product 5; the later scores of 100, 200 and 300 show each such pickup counts 100 points.
		foreach (var (id, name, products) in new[] { ("1001", "Sami", 1), ("1002", "Mohamed Amine Ben Salah", 2), ("1003", "Ines", 3) })
		{
			core.MAC.UserFbID = id;
			Main_Menus.Instance.UserName = name;
			core.InscriptionWebService();
			Application.LoadLevel("Level_01");
			// Two frames let the loaded level run its first updates before the pickups are
			// contacted.
			Frames(2);
			for (int i = 0; i < products; i++)
			{
				Product(5);
			}
			Win();
		}
		// Back in scene 0 the ranking is requested twice, with five frames after each request, and
		// the fields are read only after the second round.
		Application.LoadLevel(0);
		core.StartCoroutine(core.GetRankedUserWebService());
		Frames(5);
		core.StartCoroutine(core.GetRankedUserWebService());
		Frames(5);
		Main_Menus menu = Main_Menus.Instance;
		// Ranking is by score descending, so the three-product user comes first and the first
		// avatar URL is built from that user's ID 1003.
		Assert.Equal(3, menu.RankedUserNbr);
		Assert.Equal(new[] { "Ines", "Mohamed Amine Ben Salah", "Sami" }, menu.RankedUserName);
		Assert.Equal(new[] { "300", "200", "100" }, menu.RankedUserScore);
		Assert.Equal("https://graph.facebook.com/1003/picture?type=small", menu.RankedUserFbAvatar[0].name);

		// With the window index at 1, row 0 shows rank 2, so rows start at the second-ranked user;
		// the long name is cut to its first 15 characters, and row 2, past the third user, gets
		// empty texts and the default Avatar texture.
		menu.RankedUserWindowsIndex = 1;
		core.UpdateRankedUser();
		Assert.Equal(new[] { "2", "Mohamed Amine B", "200" }, new[] { Text("User_0_Rank"), Text("User_0_Name"), Text("User_0_Score") });
		Assert.Equal("https://graph.facebook.com/1002/picture?type=small", Picture("User_0_Avatar"));
		Assert.Equal(new[] { "3", "Sami", "100" }, new[] { Text("User_1_Rank"), Text("User_1_Name"), Text("User_1_Score") });
		Assert.Equal(new[] { "", "", "" }, new[] { Text("User_2_Rank"), Text("User_2_Name"), Text("User_2_Score") });
		Assert.Equal("Avatar", Picture("User_2_Avatar"));
	}

	[Fact]
	public void TheMacProtocolReadsBackWhatItWritesAndRefusesTheRest()
	{
		Start();
		Game_Core_Manager core = Game_Core_Manager.Instance;
		// WaveOne accepts "2048MAC" and returns null for "2048", which lacks the "MAC" ending;
		// WaveTwo reads the payload 2048 back.
		string written = core.MAC_WaveOne("2048MAC");
		Assert.Equal("2048", core.MAC_WaveTwo(written));
		Assert.Null(core.MAC_WaveOne("2048"));
		// With the second character of the written text changed, WaveTwo returns only "048", not
		// the original value.
		Assert.Equal("048", core.MAC_WaveTwo(written.Substring(0, 1) + "6" + written.Substring(2)));
		// Mode 1 computes 12 * MACR1 + MACR2 - MACR3 and mode 2 brings that back to 12; once MAC.M
		// is 4, mode 1 returns 0.
		Assert.Equal(12, core.MAC_Cascade(core.MAC_Cascade(12, 1), 2));
		Assert.Equal(12 * Scenes.MACR1 + Scenes.MACR2 - Scenes.MACR3, core.MAC_Cascade(12, 1));
		core.MAC.M = 4;
		Assert.Equal(0, core.MAC_Cascade(12, 1));
	}

	[Fact]
	public void TheDockShowsHoversAndHidesTheProducts()
	{
		Start();
		Dock_Animation dock = Dock_Animation.Instance;
		// In GS_07_Grp, hovering slot 03 shows that product's name and bonus within 30 frames and
		// grows element index 2 past scale 1.2 while element 8 stays at 1; moving the mouse to
		// zero returns it to 1 within 40 frames.
		Main_Menus.Instance.CurrentMenuState = "GS_07_Grp";
		Input.mousePosition = Program.Over("Dock_Slot_03");
		Frames(30);
		Assert.True(dock.ProductName.guiText.enabled && dock.ProductBonus.guiText.enabled);
		Assert.Equal(new[] { "Chaos Look", " + 100 pt" }, new[] { Text("ProductName"), Text("ProductBonus") });
		Assert.True(dock.DockElements[2].transform.localScale.x > 1.2f);
		Assert.Equal(1, dock.DockElements[8].transform.localScale.x);
		Input.mousePosition = Vector3.zero;
		Frames(40);
		Assert.Equal(1, dock.DockElements[2].transform.localScale.x);

		// GS_08_Grp makes every element active and hides the name, returning to GS_07_Grp plays
		// the first element's animation, and GS_04_Grp with Game_Screen_03 fading in deactivates
		// all of them.
		Main_Menus.Instance.CurrentMenuState = "GS_08_Grp";
		Frames(1);
		Assert.True(dock.DockElements.All(element => element.active));
		Assert.False(dock.ProductName.guiText.enabled);
		Main_Menus.Instance.CurrentMenuState = "GS_07_Grp";
		Frames(1);
		Assert.True(dock.DockElements[0].animation.isPlaying);
		Main_Menus.Instance.CurrentMenuState = "GS_04_Grp";
		GameObject.Find("Game_Screen_03").animation.Play("Fade_In");
		Frames(1);
		Assert.True(dock.DockElements.All(element => !element.active));
		Assert.False(dock.ProductName.guiText.enabled);
	}

	[Theory]
	[InlineData("GS_04_Grp", "menu")]
	[InlineData("GS_04_Grp_Instructions", "menu")]
	[InlineData("GS_05_Grp", "menu")]
	[InlineData("GS_06_Grp", "menu")]
	[InlineData("GS_07_Grp", "OK,menu")]
	[InlineData("GS_08_Grp", "retour")]
	public void MenuButtonsAreLabelledForTheirScreen(string state, string labels)
	{
		Start();
		Main_Menus.Instance.CurrentMenuState = state;
		Frames(1);
		// Game_Screen_00 is drawn besides the buttons, so it is filtered out before the labels are
		// compared.
		Assert.Equal(labels.Split(','), GUI.Drawn.Where(drawn => drawn != "Game_Screen_00"));
		// States ordinally below "GS_07" are closed by fading in Game_Screen_03, GS_07 and GS_08
		// by Game_Screen_07; after one frame no button is drawn.
		GameObject.Find(state.StartsWith("GS_0") && string.CompareOrdinal(state, "GS_07") < 0 ? "Game_Screen_03" : "Game_Screen_07").animation.Play("Fade_In");
		Frames(1);
		Assert.Empty(GUI.Drawn.Where(drawn => drawn != "Game_Screen_00"));
	}

	[Fact]
	public void TheSmallScriptsResizeRenameFollowAndDraw()
	{
		Start();
		Assert.Contains("Game_Screen_00", GUI.Drawn);

		Application.LoadLevel("Level_01");
		Rect inset = GameObject.Find("__Mobile_Jump_Btn").guiTexture.pixelInset;
		// The 100 by 50 inset is scaled by 1240/980 in width and 600/735 in height, giving about
		// 126.5 by 40.8.
		Assert.Equal(new[] { 0, 0, 100f * 1240 / 980, 50f * 600 / 735 }, new[] { inset.x, inset.y, inset.width, inset.height });

		// Each climb name ends in ")" and its instance ID, which keeps the names distinct, and
		// swapping "Collider" for "Grip" or "Stand" finds its partner objects.
		GameObject[] climbs = Obstacles("Climb");
		foreach (GameObject climb in climbs)
		{
			string id = climb.GetInstanceID().ToString();
			Assert.EndsWith(")" + id, climb.name);
			Assert.NotNull(GameObject.Find(climb.name.Replace("Collider", "Grip")));
			Assert.NotNull(GameObject.Find(climb.name.Replace("Collider", "Stand")));
		}
		Assert.Equal(climbs.Length, climbs.Select(climb => climb.name).Distinct().Count());

		Program.Press(KeyCode.P);
		Frames(10);
		Assert.Equal(Player.transform.position.x, GameObject.Find("Shadow").transform.position.x);
		Assert.True(Player.transform.position.x > 4);
	}
}
