using System.Linq;
using GameBackend;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the host does: its scenes, frames, input, contacts and the game server stand-in.
static class Play
{
	/// <summary>
	/// Scenes are registered once per process, because every test calls Start.
	/// </summary>
	static bool registered;
	public static GameServer Server;

	// A new game: the kept core manager goes, scene 0 loads, then the named level.
	public static void Start(string level = null, int seed = 7)
	{
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
		// The core manager is destroyed so the new game does not carry state from an earlier test.
		Object.Destroy(GameObject.Find("__Game_Core_Manager"));
		// Every key is released so no press from an earlier test is still held.
		foreach (KeyCode key in System.Enum.GetValues<KeyCode>())
		{
			Input.Release(key);
		}
		Input.mousePosition = Vector3.zero;
		// A fixed seed makes each run repeatable. Tests that pass no seed all use 7.
		Random.seed = seed;
		Server = new GameServer(Scenes.MACK, Scenes.MACS, Scenes.MACCT, Scenes.MACCF);
		// Each test gets a new server, and its web requests are answered by that server.
		WWW.Server = Server.Answer;
		Application.LoadLevel(0);
		if (level != null)
		{
			Application.LoadLevel(level);
			Frames(1);
		}
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	public static void Click(string name)
	{
		Input.mousePosition = Program.Over(name);
		Program.Press(KeyCode.Mouse0);
	}

	public static Char_Controller Hero { get { return Char_Controller.Instance; } }
	public static Game_Level_Manager Level { get { return Game_Level_Manager.Instance; } }
	public static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	public static GameObject[] Obstacles(string tag = null)
	{
		// A null tag matches every obstacle. Objects without a collider are never counted.
		return Engine.Objects.Where(found => found.name.StartsWith("Obstacle_") && found.collider != null && (tag == null || found.tag == tag)).ToArray();
	}

	// The player meets the next obstacle ahead with that tag, standing just before it.
	public static GameObject Meet(string tag)
	{
		// Only enabled obstacles to the right of the player count. First throws when none is
		// ahead.
		GameObject obstacle = Obstacles(tag).First(found => found.collider.enabled && found.transform.position.x > Player.transform.position.x);
		Player.transform.position = new Vector3(obstacle.transform.position.x - 2, Player.transform.position.y, 0);
		Engine.Contact(Player, obstacle);
		return obstacle;
	}

	public static GameObject Product(int number)
	{
		// The number is padded to two digits, so 12 loads "__Items_Product_12" and 5 loads
		// "__Items_Product_05".
		GameObject product = (GameObject)Object.Instantiate(Resources.Load("__Items_Product_" + number.ToString("00")), Player.transform.position, Quaternion.identity);
		Engine.Contact(Player, product);
		return product;
	}

	// Skips the run: the progress bar is put just before the finish.
	public static void Win()
	{
		Program.Press(KeyCode.P);
		GameObject.Find("Level_Progress_Bar").transform.position = new Vector3(0.1499f, -0.008f, 0);
		Frames(260);
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).guiText.text;
	}

	public static string Picture(string name)
	{
		Texture texture = GameObject.Find(name).guiTexture.texture;
		// Returns null instead of throwing when there is no texture.
		return texture == null ? null : texture.name;
	}
}
