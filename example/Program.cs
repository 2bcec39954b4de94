// The start: Menu and Level build the scenes in code; Main plays the game once through.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ColorTrouble;
using Common;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// New objects start at the world origin with no parent, so setting the parent first leaves
	/// them there and localPosition then places them at `at` relative to that parent; in the other
	/// order the parent setter would keep the world point instead.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 at = default)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = at;
		return made;
	}

	/// <summary>
	/// Loading first clears every object, so everything made afterwards forms the menu; only Awake
	/// runs here, so callers step at least one frame before reading the buttons.
	/// </summary>
	public static void Menu()
	{
		SceneManager.LoadScene("Menu");
		// Awake runs inside AddComponent, so instance is set before levelData is filled; entry 0
		// is the unused slot, leaving 1 to 3 for the three levels.
		Make("GameData").AddComponent<GameDataManager>().levelData = new[] { 0, 1, 2, 3 };
		MainMenu menu = Make("Canvas").AddComponent<MainMenu>();
		menu.Menu = Make("Menu").AddComponent<RectTransform>();
		menu.LevelSelection = Make("LevelSelection").AddComponent<RectTransform>();
		menu.LevelParent = Make("Levels", menu.LevelSelection);
		// Each button holds its Label at child 0 and its Lock at child 1; PrintLevelButtons and
		// the tests find them by those positions.
		for (int n = 0; n < 3; n++)
		{
			GameObject button = Make("Button", menu.LevelParent.transform);
			button.AddComponent<Button>();
			Make("Label", button.transform).AddComponent<Text>();
			Make("Lock", button.transform);
		}
	}

	public static void Level()
	{
		// The bullet prefab is an asset, not a scene object: it is made before the scene loads.
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<Rigidbody>();
		SceneManager.LoadScene("Level1");

		LevelScript level = Make("Level").AddComponent<LevelScript>();
		level.StepsInLevel = 3;
		// Positions needs 2 × StepsInLevel entries, so 6 for 3 steps.
		level.Positions = new Transform[6];
		level.ringMaterials = new Renderer[3];
		for (int n = 0; n < 6; n++)
			level.Positions[n] = Make("Waypoint", null, new Vector3(n % 2 * 4, 0, n * 10)).transform;
		for (int n = 0; n < 3; n++)
			level.ringMaterials[n] = Make("Ring").AddComponent<MeshRenderer>();
		level.ConfetiEffect = Make("Confetti");
		// Confetti and the two panels start hidden; Main and the tests read activeSelf to see
		// whether play turned them on.
		level.ConfetiEffect.SetActive(false);
		Make("GameManager").AddComponent<GameManager>();

		GameObject tank = Make("Tank", null, new Vector3(0, 0, -10));
		PlayerController player = tank.AddComponent<PlayerController>();
		player.movePlayer = tank.AddComponent<MovePlayer>();
		GameObject body = Make("Body", tank.transform);
		body.AddComponent<Animator>();
		Transform turret = Make("Turret", body.transform).transform;
		for (int n = 1; n < 5; n++)
			Make("Wheel", body.transform);
		player.ShootPosition = Make("ShootPosition", turret, new Vector3(0, 1, 2)).transform;
		player.BulletPrefab = bullet;
		player.fireRate = 0.26f;
		player.force = 20;
		// maxTime and timefirfire both start at 2; with fireRate and force these are the values
		// behind the shot counts, bullet speed 20 and gauge that the tests expect.
		player.maxTime = player.timefirfire = 2;
		player.CurrentObstacleToDestroytext = Make("Count", Make("ObstaclePanel").transform).AddComponent<Text>();
		player.TimeImage = Make("Gauge").AddComponent<Image>();
		player.BossLevel = Make("BossPanel");
		player.BossLevel.SetActive(false);

		// The chest stands at (4, 1, 60), past the last waypoint at z 50.
		GameObject chest = Make("Chest", Make("Stand", null, new Vector3(4, 1, 60)).transform);
		Treasure treasure = chest.AddComponent<Treasure>();
		treasure.TreasureHealth = 5;
		treasure.DiamondObj = Make("Diamond", chest.transform);
		treasure.DiamondObj2 = Make("ChestDiamond", chest.transform);
		treasure.TrunkDoor = Make("Lid", chest.transform);

		InGameUI ui = Make("UI").AddComponent<InGameUI>();
		ui.LevelComplete = Make("CompletePanel");
		ui.LevelComplete.SetActive(false);
		GameObject sound = Make("Sound");
		sound.AddComponent<AudioSource>();
		// SoundManager.play matches clips by name, so this single clip must be named Win for the
		// win sound that the treasure test expects.
		sound.AddComponent<SoundManager>().clips = new[] { new AudioClip { name = "Win" } };

		// 90° per second about y; the JustRotation test expects y ≈ 90 after 1 s.
		Make("Windmill").AddComponent<RotateScript>().Speed = new Vector3(0, 90, 0);
		ApplyMaterial fence = Make("Fence").AddComponent<ApplyMaterial>();
		fence.Mats = new[] { new Material { name = "Dark" }, new Material { name = "Light" } };
		fence.Isrot = fence.scale = true;
		fence.r = new Vector3(0, 10, 0);
		ChangeFont signs = Make("Signs").AddComponent<ChangeFont>();
		signs.font = new Font { name = "Arial" };
		for (int n = 0; n < 4; n++)
		{
			Make("Post", fence.transform).AddComponent<MeshRenderer>();
			// Each sign keeps its Text one level down, under Sign and then Label, which is where
			// Main and the tests look for the font.
			Make("Label", Make("Sign", signs.transform).transform).AddComponent<Text>();
		}
	}

	/// <summary>
	/// Prints each button's Label text (child 0) and whether its Button is interactable.
	/// </summary>
	static void PrintLevelButtons()
	{
		Transform levels = Object.FindObjectOfType<MainMenu>().LevelParent.transform;
		for (int n = 0; n < levels.childCount; n++)
			Console.WriteLine($"Level button {levels.GetChild(n).GetChild(0).GetComponent<Text>().text}: {(levels.GetChild(n).GetComponent<Button>().interactable ? "open" : "locked")}");
	}

	static void Main()
	{
		Menu();
		// 0.1 s is six frames, so the menu's startup has run before the buttons are printed.
		Engine.Run(0.1f);
		PrintLevelButtons();
		Object.FindObjectOfType<MainMenu>().PlayButton();
		Console.WriteLine("Play loads " + SceneManager.GetActiveScene().name);

		Level();
		GameManager game = GameManager._gameManager;
		LevelScript level = Object.FindObjectOfType<LevelScript>();
		PlayerController player = Object.FindObjectOfType<PlayerController>();
		// Drives the level one stop at a time: the inner loop steps frames until CurrentStep moves
		// on. CurrentStep can change after LevelScript.Update in a frame, so one more frame lets
		// Update set i from CurrentStep before i is printed.
		while (game.CurrentStep < level.StepsInLevel)
		{
			int step = game.CurrentStep;
			while (game.CurrentStep == step)
				Engine.Run(1 / 60f);
			Engine.Run(1 / 60f);
			Console.WriteLine($"Stop {level.i}: tank at {player.transform.position}, boss panel shown {player.BossLevel.activeSelf}");
		}

		Input.leftButtonHeld = true;
		Engine.Run(3);
		Input.leftButtonHeld = false;
		// Shots are counted as -1 - lastBulletNum, so a value of -9 reads as 8 shots.
		int shots = -1 - player.lastBulletNum;
		// The prefab was dropped by the scene load, so FindObjectOfType finds the first fired
		// clone.
		Console.WriteLine($"Held the mouse 3 s: {shots} shots at velocity {Object.FindObjectOfType<Rigidbody>().velocity}, gauge {player.TimeImage.fillAmount:F2}");

		// No physics runs here: each shot's hit takes one from the treasure's health.
		Treasure treasure = Object.FindObjectOfType<Treasure>();
		treasure.TreasureHealth -= shots;
		Console.WriteLine("Treasure health after the hits: " + treasure.TreasureHealth);
		Engine.Run(5);
		Console.WriteLine($"Final act: diamond shown {treasure.DiamondObj.activeSelf}, confetti on {level.ConfetiEffect.activeSelf}, complete panel shown {Object.FindObjectOfType<InGameUI>().LevelComplete.activeSelf}");

		Console.WriteLine("Windmill turned to " + Object.FindObjectOfType<RotateScript>().transform.localEulerAngles);
		Transform fence = Object.FindObjectOfType<ApplyMaterial>().transform;
		for (int n = 0; n < fence.childCount; n++)
			Console.WriteLine($"Fence post {n}: {fence.GetChild(n).GetComponent<MeshRenderer>().material.name} {fence.GetChild(n).localEulerAngles} {fence.GetChild(n).localScale}");
		Console.WriteLine("Sign font: " + Object.FindObjectOfType<ChangeFont>().transform.GetChild(0).GetChild(0).GetComponent<Text>().font.name);

		// PlayerPrefs survive the scene load, so the buttons printed now show any progress that
		// the level saved.
		Menu();
		Engine.Run(0.1f);
		PrintLevelButtons();
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		menu.Privacy();
		menu.PlayButton();
		Console.WriteLine("Play loads " + SceneManager.GetActiveScene().name);
	}
}
