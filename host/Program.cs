// The host: does Unity's part for the game's scripts. It registers the scenes, points WWW at the
// game server stand-in, loads scene 0 and carries out the commands typed on standard input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameBackend;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Scenes.Register must run first so that LoadLevel(0) finds a scene; Main_Menu is the
		// first one it adds.
		Scenes.Register();
		// The server gets the same MAC constants that BuildMainMenu turns into tagged child
		// objects, so the values placed in the scene and the values given to the server agree.
		WWW.Server = new GameServer(Scenes.MACK, Scenes.MACS, Scenes.MACCT, Scenes.MACCF).Answer;
		Application.LoadLevel(0);
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			// Text after the first '#' is dropped, so "frames 5 # wait" becomes "frames 5", and a
			// line holding only a remark is skipped.
			line = line.Split('#')[0].Trim();
			if (line.Length == 0)
			{
				continue;
			}
			try
			{
				// An unknown word, a bad number or a missing object throws and is reported here,
				// and the loop goes on; it ends only at end of input.
				Run(line);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("cannot '" + line + "': " + e.Message);
			}
		}
	}

	static void Run(string line)
	{
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		// rest is everything after the first word with its inner spacing kept, so "type hello
		// world" passes "hello  world" to Input.Type; with one word it is empty.
		string rest = words.Length > 1 ? line.Substring(words[0].Length).Trim() : string.Empty;
		int number;
		switch (words[0])
		{
			case "load":
				if (int.TryParse(rest, out number))
				{
					Application.LoadLevel(number);
				}
				else
				{
					Application.LoadLevel(rest);
				}
				break;
			case "frames":
				// "frames" alone runs one frame and "frames 3" runs three; zero or a negative
				// count runs none, and a non-number throws FormatException, which Main reports.
				for (int i = rest.Length == 0 ? 1 : int.Parse(rest); i > 0; i--)
				{
					Engine.Frame();
				}
				break;
			case "key":
				// key presses for one frame through Press, while hold and release only change the
				// key state without running a frame, so a later "frames" sees the key held.
				Press(System.Enum.Parse<KeyCode>(rest));
				break;
			case "hold":
				Input.Press(System.Enum.Parse<KeyCode>(rest));
				break;
			case "release":
				Input.Release(System.Enum.Parse<KeyCode>(rest));
				break;
			case "mouse":
				Input.mousePosition = Over(rest);
				break;
			case "click":
				Input.mousePosition = Over(rest);
				Press(KeyCode.Mouse0);
				break;
			case "type":
				Input.Type(rest);
				Engine.Frame();
				break;
			case "contact":
				Engine.Contact(Player(), Touched(rest));
				break;
			case "leave":
				Engine.Separate(Player(), Touched(rest));
				break;
			case "set":
				// The words were split without empty entries, so runs of spaces in the value
				// become single spaces; fewer than three words throws IndexOutOfRangeException.
				Set(Find(words[1]), words[2], string.Join(" ", words.Skip(3)));
				break;
			case "call":
				Call(Find(words[1]), words[2], words.Skip(3).ToArray());
				break;
			case "show":
				Show();
				break;
			default:
				throw new System.ArgumentException("unknown command");
		}
	}

	/// <summary>
	/// The key is down for exactly one Engine.Frame and released before the next one, so scripts
	/// polling during that frame see it pressed.
	/// </summary>
	public static void Press(KeyCode key)
	{
		Input.Press(key);
		Engine.Frame();
		Input.Release(key);
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			throw new System.ArgumentException("no active object " + name);
		}
		return found;
	}

	static GameObject Player()
	{
		GameObject player = GameObject.FindWithTag("Player");
		if (player == null)
		{
			throw new System.ArgumentException("no player");
		}
		return player;
	}

	// The first active object whose name starts with NAME and whose collider is enabled.
	public static GameObject Touched(string name)
	{
		// Matching by prefix lets a command name an object by the start of its name; when several
		// objects match, the order of Engine.Objects decides.
		foreach (GameObject touched in Engine.Objects)
		{
			if (touched != null && touched.active && touched.name.StartsWith(name) && touched.collider != null && touched.collider.enabled)
			{
				return touched;
			}
		}
		throw new System.ArgumentException("no active object " + name + " with an enabled collider");
	}

	// The centre of the object's GUITexture on the screen.
	public static Vector3 Over(string name)
	{
		GUITexture picture = Find(name).guiTexture;
		if (picture == null)
		{
			throw new System.ArgumentException(name + " has no GUITexture");
		}
		// The fraction is scaled to pixels before the inset is added, so UI_Sound at x 0.28 with
		// its 100 by 50 inset gives 0.28 × 1000 + 0 + 50 = 330 on a screen 1000 pixels wide.
		return new Vector3(picture.transform.position.x * Screen.width + picture.pixelInset.x + picture.pixelInset.width / 2,
			picture.transform.position.y * Screen.height + picture.pixelInset.y + picture.pixelInset.height / 2, 0);
	}

	static IEnumerable<Component> ScriptsFirst(GameObject target)
	{
		return target.GetComponents<Component>().OrderBy(component => component is MonoBehaviour ? 0 : 1);
	}

	static void Set(GameObject target, string fieldName, string value)
	{
		foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
		{
			// Only scripts are searched, and the first one with a public instance field of that
			// name wins; Convert.ChangeType with the invariant culture turns "1.5" into a float,
			// while a type Convert cannot reach, such as Vector3, throws.
			FieldInfo field = component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
			if (field != null)
			{
				field.SetValue(component, System.Convert.ChangeType(value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				return;
			}
		}
		throw new System.ArgumentException("no public field " + fieldName + " on a script of " + target.name);
	}

	static void Call(GameObject target, string methodName, string[] args)
	{
		foreach (Component component in ScriptsFirst(target))
		{
			MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(candidate => candidate.Name == methodName && candidate.GetParameters().Length == args.Length);
			if (method == null)
			{
				continue;
			}
			object[] values = method.GetParameters().Select((parameter, i) =>
				System.Convert.ChangeType(args[i], parameter.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			object result;
			try
			{
				// An exception thrown inside the method goes to standard error and Call returns,
				// without trying later components or reaching Main's handler.
				result = method.Invoke(component, values);
			}
			catch (TargetInvocationException e)
			{
				System.Console.Error.WriteLine(e.InnerException);
				return;
			}
			// An IEnumerator result is started as a coroutine on that component; any other
			// non-void result is printed, and void prints nothing.
			if (result is IEnumerator)
			{
				((MonoBehaviour)component).StartCoroutine((IEnumerator)result);
			}
			else if (method.ReturnType != typeof(void))
			{
				System.Console.WriteLine(result);
			}
			return;
		}
		throw new System.ArgumentException("no public method " + methodName + " with " + args.Length + " arguments on " + target.name);
	}

	static void Show()
	{
		System.Console.WriteLine("level: " + Application.loadedLevelName);
		foreach (GameObject shown in Engine.Objects)
		{
			if (shown == null || !shown.active)
			{
				continue;
			}
			if (shown.guiText != null && shown.guiText.enabled)
			{
				System.Console.WriteLine(shown.name + " text: " + shown.guiText.text);
			}
			if (shown.guiTexture != null && shown.guiTexture.enabled && shown.guiTexture.texture != null)
			{
				System.Console.WriteLine(shown.name + " texture: " + shown.guiTexture.texture.name);
			}
			if (shown.renderer != null && shown.renderer.material.mainTexture != null)
			{
				System.Console.WriteLine(shown.name + " renderer: " + shown.renderer.material.mainTexture.name);
			}
		}
		System.Console.WriteLine("drawn: " + string.Concat(GUI.Drawn.Select(drawn => "[" + drawn + "]")));
	}
}
