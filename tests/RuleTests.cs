/*
 * Checks game rules, mostly in Level_01, through the Play helpers. Each test starts a fresh game,
 * often presses P, then sets level fields, meets obstacles by tag or picks up products. It
 * advances frames and checks HUD texts, textures, MAC fields and what the server received.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
	[Fact]
	public void TheTimerCountsMinutesPastSixtySeconds()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		Frames(1);
		// Moving the offset 65 seconds back makes the timer read 01.05 for one minute five
		// seconds; 130 seconds gives 02.10.
		Level.TimerOffsetCounter = Time.time - 65;
		Frames(1);
		Assert.Equal("01.05.02", Text("HUD_Timer"));
		Level.TimerOffsetCounter = Time.time - 130;
		Frames(1);
		Assert.Equal("02.10.02", Text("HUD_Timer"));
	}

	[Fact]
	public void AScoreThatDoesNotMatchThePickupsIsNotSent()
	{
		Start("Level_01");
		// Adding 100 to MAC.Score without a pickup leaves the score out of step with the products,
		// so the score screen shows after the win but Server.Scores stays empty.
		Level.MAC.Score += 100;
		Win();
		Assert.True(Level.EndingGameScore.active);
		Assert.Empty(Server.Scores);
	}

	[Fact]
	public void ALifeProductAfterTwoHitsTakesBackOne()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		Meet("Waiter");
		Frames(80);
		Meet("Waiter");
		// After two waiter hits, product 12 sets the hit counter back to "A", and the next frame
		// shows HealthBar_2.
		Product(12);
		Assert.Equal("A", Level.MAC.HitCounter);
		Frames(1);
		Assert.Equal("HealthBar_2", Picture("HealthBar"));
	}

	[Fact]
	public void InvitationsWorthMoreThanTwoHundredFiftyPointsGiveNone()
	{
		Start();
		// The invitations are set before the level loads, and two frames in, MAC.Score is still 0.
		Server.Invitations = 6;
		Application.LoadLevel("Level_01");
		Frames(2);
		Assert.Equal(0, Level.MAC.Score);
	}

	[Fact]
	public void AValidCodeAfterALossShowsTheIndicatorButOpensNoLevel()
	{
		Start("Level_01");
		Program.Press(KeyCode.P);
		for (int hit = 0; hit < 3; hit++)
		{
			Meet("Waiter");
			Frames(80);
		}
		Frames(200);
		Click("__Ending_Game_Btn_Next");
		Assert.True(Level.EndingGameLooseInsertCodeGrp.active);
		Assert.False(Level.EndingGameQuad.guiTexture.enabled);
		// The server accepts the code before it is typed and submitted; the validity picture then
		// reads valid, yet the loaded level stays Level_01.
		Server.AcceptCode("4321");
		Input.Type("4321");
		Frames(1);
		Click("__Ending_Game_Btn_Submit_Code");
		Frames(1);
		Assert.Equal("__Ending_Game_Submit_Code_Valide", Picture("__Ending_Game_Submit_Code_Validity"));
		Frames(1);
		Assert.Equal("Level_01", Application.loadedLevelName);
	}

	[Fact]
	public void SuperModeClimbsWithoutSpaceAndCrouchesWithoutAHit()
	{
		Start("Level_01");
		Program.Press(KeyCode.O);
		// With O pressed, GripActive is set at contact and ClimbActive two frames later; after 44
		// more frames the player is at StandLocation and running, and a crouch obstacle then sets
		// CrouchActive with no hit and an empty counter.
		Meet("Climb");
		Assert.True(Hero.GripActive);
		Vector3 stand = Hero.StandLocation.transform.position;
		Frames(2);
		Assert.True(Hero.ClimbActive);
		Frames(44);
		Assert.True(Player.transform.position == stand && Hero.RunActive);

		Meet("Crouch");
		Assert.True(Hero.CrouchActive && !Hero.HitActive);
		Assert.Equal("", Level.MAC.HitCounter);
	}
}
