// Does the engine's part for the game in place of the Unity editor and player: builds the scene in
// code (sounds and materials are named blank placeholders), then runs fixed frames from key lines
// read on stdin and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	private static readonly string[] stateNames = { "Quit", "Menu", "Game", "Outro", "GameOver", "GameEnd" };
	private static readonly Dictionary<string, KeyCode> arrows = new Dictionary<string, KeyCode>
	{
		{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }
	};
	private static readonly Dictionary<string, KeyCode> presses = new Dictionary<string, KeyCode>
	{
		{ "space", KeyCode.Space }, { "escape", KeyCode.Escape }, { "j", KeyCode.J }
	};

	private static MenuHandler menuHandler;
	private static GameHandler gameHandler;
	private static PlayerHandler playerHandler;

	public static int Main()
	{
		Build();
		Run(Console.In);
		return 0;
	}

	/// <summary>
	/// The scene as the editor would hold it. The menu comes before GameHandler, so the Space that
	/// leaves game over for the menu is not also read as Play in the same frame.
	/// </summary>
	public static void Build()
	{
		Host.Reset();
		GameObject menuUi = new GameObject("MenuUi");
		AddText(menuUi, "Space to play, J for the knight " + Constant.VERSION);
		menuHandler = menuUi.AddComponent<MenuHandler>();

		GameObject game = new GameObject("GameHandler");
		game.AddComponent<AudioSource>();
		gameHandler = game.AddComponent<GameHandler>();

		GameObject player = new GameObject("PlayerHandler");
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		playerHandler = player.AddComponent<PlayerHandler>();
		playerHandler.head = Make("Head", player, 0f, 1.5f, 0f).transform;
		GameObject body = Make("Body", player, 0f, 0.5f, 0f);
		playerHandler.body = body.transform;
		playerHandler.johnMaterial = new Material("johnMaterial");
		playerHandler.armourMaterial = new Material("armourMaterial");
		playerHandler.bodyRenderer = body.AddComponent<MeshRenderer>();
		playerHandler.bodyRenderer.material = playerHandler.johnMaterial;
		GameObject knight = Make("Knight", player, 0f, 0f, 0f);
		knight.SetActive(false);
		playerHandler.knight = knight.transform;

		PrefabStore store = new GameObject("PrefabStore").AddComponent<PrefabStore>();
		store.sounds = Clips(2f, "Blip", "Clunk", "Fall", "GetOrb", "Knock", "NextLevel", "Plop", "Pop", "Splat", "Teleport", "Uh");
		store.musics = Clips(4f, "BaseToBass", "Boom", "RockDance", "Oah");

		GameObject camera = new GameObject("Camera");
		camera.AddComponent<CameraHandler>().follow = player.transform;

		gameHandler.menuUi = menuUi;
		gameHandler.gameUi = new GameObject("GameUi");
		gameHandler.gameShower = AddText(gameHandler.gameUi, "");
		gameHandler.levelShower = AddText(gameHandler.gameUi, "");
		gameHandler.timer = AddText(gameHandler.gameUi, "0:00");
		playerHandler.livesCounter = AddText(gameHandler.gameUi, "");
		gameHandler.gameOverUi = new GameObject("GameOverUi");
		AddText(gameHandler.gameOverUi, "Game Over");
		gameHandler.gameEndUi = new GameObject("GameEndUi");
		AddText(gameHandler.gameEndUi, "You win");
		gameHandler.winTimer = AddText(gameHandler.gameEndUi, "");

		gameHandler.outro = new GameObject("Outro");
		OutroHandler outro = gameHandler.outro.AddComponent<OutroHandler>();
		outro.gameCamera = camera.transform;
		outro.cameraPosition = Make("OutroCamera", gameHandler.outro, 0f, 35f, -20f).transform;
		outro.john = Make("John", gameHandler.outro, 0f, 42f, 0f).transform;
		outro.gun = Make("Gun", gameHandler.outro, 0f, 51f, -0.8f).transform;

		gameHandler.levels = new GameObject[17];
		for (int i = 0; i < gameHandler.levels.Length; i++)
		{
			gameHandler.levels[i] = Level(i + 1);
		}
		Activator activator = new GameObject("Activator").AddComponent<Activator>();
		activator.hideOnAwake = gameHandler.levels.Append(camera).ToArray();
		activator.showOnAwake = new GameObject[] { camera };
	}

	/// <summary>
	/// Spawn is at the near end and the vortex at the far end of a floor whose top is y = 0, with
	/// the doors across the whole floor between them; the rest lies to the sides of that walk.
	/// </summary>
	private static GameObject Level(int number)
	{
		GameObject level = new GameObject("Level" + number);
		Make("Floor", level, 0f, -1f, 0f, 40f, 2f, 60f).AddComponent<Collider>();
		Make("Spawn", level, 0f, 0f, -25f);
		SinPos orb = Make("Orb", level, 10f, 1f, -25f).AddComponent<SinPos>();
		orb.rate = 2f;
		orb.extent = 0.5f;
		orb.axes = new Vector3(0f, 1f, 0f);
		Door(level, "Door1", -5f);
		Rotate vortex = Make("Vortex", level, 0f, 2f, 25f).AddComponent<Rotate>();
		vortex.rate = 90f;
		vortex.rateVariance = 10f;
		if (number % 2 == 1)
		{
			Door(level, "Door2", 8f);
			Make("TeleporterIn", level, -10f, 1f, -25f);
			Make("TeleporterOut", level, -10f, 0f, -15f);
			FallBlockTrigger fall = Make("FallBlockTrigger", level, 10f, 1f, -15f, 3f, 4f, 3f).AddComponent<FallBlockTrigger>();
			fall.fallBlock = Make("FallBlock", level, 10f, 20f, -15f, 3f, 3f, 3f).transform;
			GameObject fredObject = Make("Fred", level, 10f, 1f, -20f);
			FredHandler fred = fredObject.AddComponent<FredHandler>();
			fred.inputX = 1f;
			fred.head = Make("FredHead", fredObject, 0f, 1f, 0f).transform;
			fred.body = Make("FredBody", fredObject, 0f, 0f, 0f).transform;
			fred.fredBouncer1 = Make("FredBouncer1", level, 5f, 1f, -20f).transform;
			fred.fredBouncer2 = Make("FredBouncer2", level, 15f, 1f, -20f).transform;
			DeathTrigger death = Make("DeathTrigger", level, -10f, 1f, -20f).AddComponent<DeathTrigger>();
			death.halfSizeX = 1.5f;
			death.halfSizeY = 2f;
			death.halfSizeZ = 1.5f;
			GameObject crate = Make("Crate", level, 10f, 0.5f, -28f, 2f, 2f, 2f);
			crate.AddComponent<Collider>();
			crate.AddComponent<Rigidbody>();
		}
		return level;
	}

	private static void Door(GameObject level, string name, float z)
	{
		GameObject door = Make(name, level, 0f, 1.5f, z, 40f, 4f, 1f);
		door.AddComponent<Collider>();
		door.AddComponent<DoorHandler>();
		Make(name + "Start", level, 0f, 1.5f, z);
	}

	private static GameObject Make(string name, GameObject parent, float x, float y, float z, float scaleX = 1f, float scaleY = 1f, float scaleZ = 1f)
	{
		GameObject made = new GameObject(name, parent);
		made.transform.localPosition = new Vector3(x, y, z);
		made.transform.localScale = new Vector3(scaleX, scaleY, scaleZ);
		return made;
	}

	private static Text AddText(GameObject ui, string text)
	{
		Text made = new GameObject("Text", ui).AddComponent<Text>();
		made.text = text;
		return made;
	}

	private static AudioClip[] Clips(float length, params string[] names)
	{
		return names.Select(name => new AudioClip(name, length)).ToArray();
	}

	/// <summary>
	/// Runs one frame first, then one command a line until the input ends or the game quits.
	/// </summary>
	public static void Run(TextReader input)
	{
		Frames(1);
		Console.WriteLine(Status());
		string line;
		while (!Application.hasQuit && (line = input.ReadLine()) != null)
		{
			Command(line);
		}
	}

	/// <summary>
	/// Runs one command line and prints the status after it; an unknown one changes nothing.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = Time.deltaTime;
		KeyCode key;
		if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)))
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
		if (arrows.TryGetValue(words[0], out key))
		{
			Input.held.Add(key);
			Frames(frames);
			Input.held.Remove(key);
		}
		else if (presses.TryGetValue(words[0], out key))
		{
			Input.down.Add(key);
			Frames(frames);
		}
		else if (words[0] == "wait")
		{
			Frames(frames);
		}
		else if (words[0] == "play")
		{
			menuHandler.ChoosePlay();
			Frames(1);
		}
		else if (words[0] == "continue")
		{
			gameHandler.ChooseContinue();
			Frames(1);
		}
		else if (words[0] == "look")
		{
			foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
			{
				Console.WriteLine(o.name + " " + o.transform.position);
			}
		}
		else
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Console.WriteLine(Status());
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count && !Application.hasQuit; i++)
		{
			Host.RunFrame();
		}
	}

	/// <summary>
	/// The state, the texts of the UI that is shown, and where the player is with which model.
	/// </summary>
	private static string Status()
	{
		IEnumerable<string> texts = Host.components.OfType<Text>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.text);
		string model = playerHandler.knight.gameObject.activeSelf ? "knight" : playerHandler.bodyRenderer.material.name;
		string where = "player " + playerHandler.transform.position + " " + model;
		return string.Join(" | ", texts.Prepend(stateNames[GameState.state]).Append(where));
	}
}
