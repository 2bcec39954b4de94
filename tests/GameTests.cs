/*
 * Checks the game through Program's scene builders and the frame loop in Engine.Run, which
 * advances 60 frames a second, so the asserted angles, shot counts and gauge values follow from
 * fixed frame counts. Each test builds its scene with Program.Level or Program.Menu, whose load
 * drops every object, routine and pending call. PlayerPrefs, Input.leftButtonHeld, GameEvents and
 * Console output are static and survive a load, so the tests that check saved progress clear
 * PlayerPrefs first.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ColorTrouble;
using Common;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one at a time: the engine's state is static.
public class GameTests
{
	/// <summary>
	/// Nothing restores the old writer, so output stays redirected afterwards; each capturing test
	/// makes a fresh writer and reads only its own text.
	/// </summary>
	static StringWriter CaptureConsole()
	{
		StringWriter console = new StringWriter();
		System.Console.SetOut(console);
		return console;
	}

	/// <summary>
	/// A fresh level per mode resets the windmill's rotation and timeSinceLevelLoad; Type is set
	/// before any frame runs.
	/// </summary>
	static RotateScript Windmill(RoataionType type)
	{
		Program.Level();
		RotateScript windmill = Object.FindObjectOfType<RotateScript>();
		windmill.Type = type;
		return windmill;
	}

	[Fact]
	public void RotateScriptModes()
	{
		RotateScript spin = Windmill(RoataionType.JustRotation);
		Engine.Run(1);
		Assert.Equal(90, spin.transform.localEulerAngles.y, 1);

		RotateScript pausing = Windmill(RoataionType.RotateAndStop);
		// With every start and stop time at 1 s, the asserts expect about 90° by 1.5 s, no change
		// through 1.9 s, and more than 20° further by 2.4 s.
		pausing.minStartTime = pausing.maxStartTime = pausing.minStopTime = pausing.maxStopTime = 1;
		Engine.Run(1.5f);
		float stopped = pausing.transform.localEulerAngles.y;
		Assert.InRange(stopped, 89, 94);
		Engine.Run(0.4f);
		Assert.Equal(stopped, pausing.transform.localEulerAngles.y);
		Engine.Run(0.5f);
		Assert.True(pausing.transform.localEulerAngles.y > stopped + 20);

		RotateScript sway = Windmill(RoataionType.SineRoation);
		sway.Speed = new Vector3(0, 30, 0);
		sway.RotationFrequency = new Vector3(0, 2, 0);
		Engine.Run(0.5f);
		// Expected angle 30 · sin(2 · 0.5 s) = 30 · sin 1 ≈ 25.2°.
		Assert.Equal(30 * Math.Sin(1), sway.transform.localEulerAngles.y, 1);

		RotateScript random = Windmill(RoataionType.RandomSpeed);
		random.minSpeed = 10;
		random.maxSpeed = 20;
		random.repeatRate = 1;
		// 1.1 s covers the 1 s repeatRate, so a speed from 10 to 20 is expected to have been
		// drawn.
		Engine.Run(1.1f);
		Assert.InRange(random.Speed.y, 10, 20);
	}

	[Fact]
	public void ApplyMaterialAndChangeFontDressTheChildren()
	{
		Program.Level();
		ApplyMaterial fence = Object.FindObjectOfType<ApplyMaterial>();
		ChangeFont signs = Object.FindObjectOfType<ChangeFont>();
		Engine.Run(1 / 60f);
		// After one frame, post 0 keeps its own material, while posts 1 to 3 take Mats[i % 2]
		// (Light, Dark, Light), y angles 10 << i (20, 40, 80) and x and z scales in 0.5..1.3.
		Assert.DoesNotContain(fence.transform.GetChild(0).GetComponent<MeshRenderer>().material, fence.Mats);
		for (int i = 1; i < 4; i++)
		{
			Transform post = fence.transform.GetChild(i);
			Assert.Same(fence.Mats[i % 2], post.GetComponent<MeshRenderer>().material);
			Assert.Equal(10 << i, post.localEulerAngles.y, 2);
			Assert.InRange(post.localScale.x, 0.5f, 1.3f);
			Assert.InRange(post.localScale.z, 0.5f, 1.3f);
		}
		for (int i = 0; i < signs.transform.childCount; i++)
			Assert.Same(signs.font, signs.transform.GetChild(i).GetChild(0).GetComponent<Text>().font);
	}

	[Fact]
	public void TankDrivesToEachStopOnceItsObstaclesAreGone()
	{
		Program.Level();
		GameManager game = GameManager._gameManager;
		LevelScript level = Object.FindObjectOfType<LevelScript>();
		PlayerController tank = Object.FindObjectOfType<PlayerController>();
		// One obstacle left holds the tank, because LevelScript starts a move only when none are
		// left: 2 s later it is still at z -10.
		game.CurrentObstaclestoDestroy = 1;
		Engine.Run(2);
		Assert.Equal(-10, tank.transform.position.z);
		for (int stop = 0; stop < 3; stop++)
		{
			// Clearing obstacles for 0.1 s lets LevelScript start the leg; restoring one while the
			// tank drives keeps it from starting the next leg on arrival, so it rests on waypoint
			// 2·stop+1 (z 10, 30, 50).
			game.CurrentObstaclestoDestroy = 0;
			Engine.Run(0.1f);
			game.CurrentObstaclestoDestroy = 1;
			Engine.Run(4);
			Assert.Equal(level.Positions[2 * stop + 1].position.z, tank.transform.position.z, 2);
			Assert.Equal(stop, level.i);
			Assert.Equal(stop + 1, game.CurrentStep);
			Assert.Equal(stop == 2, tank.BossLevel.activeSelf);
		}
	}

	[Fact]
	public void HoldingTheMouseFiresWhileFireTimeAndBulletsLast()
	{
		Program.Level();
		GameManager._gameManager.CurrentObstaclestoDestroy = 1;
		PlayerController tank = Object.FindObjectOfType<PlayerController>();
		Input.leftButtonHeld = true;
		Engine.Run(1);
		// By Main's count, -1 - lastBulletNum, this is four shots in the first second.
		Assert.Equal(-5, tank.lastBulletNum);
		Assert.Equal(20, Object.FindObjectOfType<Rigidbody>().velocity.z, 3);
		Assert.Equal(0.5f, tank.TimeImage.fillAmount, 2);
		Assert.Equal("1", tank.CurrentObstacleToDestroytext.text);
		Engine.Run(2);
		// Eight shots in all over 3 s held: firing is expected to stop once fire time runs out.
		Assert.Equal(-9, tank.lastBulletNum);
		Input.leftButtonHeld = false;
		Engine.Run(1);
		Assert.Equal(0.5f, tank.TimeImage.fillAmount, 1);
		// With only two left, holding for 1 s is expected to fire until lastBulletNum reaches 0.
		tank.lastBulletNum = 2;
		Input.leftButtonHeld = true;
		Engine.Run(1);
		Input.leftButtonHeld = false;
		Assert.Equal(0, tank.lastBulletNum);
	}

	[Fact]
	public void EmptyTreasureOpensOnceAndCompletesTheLevel()
	{
		// With no saved progress NewLevel reads as 1, so completion should set Level1 to 1 and
		// NewLevel to 2.
		PlayerPrefs.DeleteAll();
		Program.Level();
		int raised = 0;
		// The handler is static, so it is cleared right after the run, ahead of the asserts, where
		// a failure would otherwise leave it set.
		GameEvents.OnGameComplete = (sender, e) => raised++;
		// Captured after the build, so the only expected line is the win sound.
		StringWriter console = CaptureConsole();
		Treasure treasure = Object.FindObjectOfType<Treasure>();
		LevelScript level = Object.FindObjectOfType<LevelScript>();
		treasure.TreasureHealth = 0;
		Engine.Run(10);
		GameEvents.OnGameComplete = null;
		Assert.True(treasure.DiamondObj.activeSelf && !treasure.DiamondObj2.activeSelf && level.ConfetiEffect.activeSelf);
		Assert.True(Object.FindObjectOfType<InGameUI>().LevelComplete.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(2, PlayerPrefs.GetInt(GameDataManager.NewLevel));
		Assert.Equal(1, raised);
		Assert.Equal("Playing Win" + Environment.NewLine, console.ToString());
	}

	static MainMenu OpenMenu(bool clear = false, bool showAll = false)
	{
		Program.Menu();
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		menu.clear = clear;
		menu.showAll = showAll;
		Engine.Run(1 / 60f);
		return menu;
	}

	static bool Open(int button)
	{
		Transform level = Object.FindObjectOfType<MainMenu>().LevelParent.transform.GetChild(button);
		return level.GetComponent<Button>().interactable && !level.GetChild(1).gameObject.activeSelf;
	}

	[Fact]
	public void MenuOpensWithLevelsLockedOrOpenFromProgress()
	{
		PlayerPrefs.DeleteAll();
		// Level 1 won: the first two buttons are expected open and the third locked; labels count
		// from 1.
		PlayerPrefs.SetInt("Level1", 1);
		MainMenu menu = OpenMenu();
		Assert.True(menu.Menu.gameObject.activeSelf && !menu.LevelSelection.gameObject.activeSelf);
		Assert.Equal("3", menu.LevelParent.transform.GetChild(2).GetChild(0).GetComponent<Text>().text);
		Assert.True(Open(0) && Open(1) && !Open(2));
		OpenMenu(clear: true);
		Assert.True(Open(0) && !Open(1));
		OpenMenu(showAll: true);
		Assert.True(Open(2));
	}

	[Fact]
	public void PlayLoadsTheLevelAfterTheOneWon()
	{
		PlayerPrefs.DeleteAll();
		Program.Level();
		// Winning level 1 from no saved progress sets NewLevel to 2, so Play is expected to load
		// Level2.
		Object.FindObjectOfType<InGameUI>().ongamecomplete();
		OpenMenu().PlayButton();
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelBackAndPrivacyButtons()
	{
		StringWriter console = CaptureConsole();
		MainMenu menu = OpenMenu();
		menu.Menu.gameObject.SetActive(false);
		menu.LevelSelection.gameObject.SetActive(true);
		menu.BackButton();
		Assert.True(menu.Menu.gameObject.activeSelf && !menu.LevelSelection.gameObject.activeSelf);
		menu.Privacy();
		Assert.Contains("https://privacy.example", console.ToString());
		EventSystem.current.currentSelectedGameObject = menu.LevelParent.transform.GetChild(2).gameObject;
		menu.LevelPlay();
		Assert.Equal("Level3", SceneManager.GetActiveScene().name);
	}
}
