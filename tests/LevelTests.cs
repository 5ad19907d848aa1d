/*
 * Each test boots from the Init scene through Play's helpers and enters a level by its menu
 * button. It then sets the statics the game reads, such as kills, revive flags and the wave
 * counter, and runs frames or seconds of engine time. Results are read from objects, labels, prefs
 * and the SDK log. The answer set for an id before Level picks the ad or buy path, and the plug-in
 * never reports the 1, 2 and 3 calls back here, so buys stay unpaid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// For level 7 the target is 14, twelve deer are placed at start, the player stands at x 700,
	/// and of the two guns only Gun3 shows.
	/// </summary>
	[Fact]
	public void LevelSetsUpThenSpawnsTheNextWaveAndMarksIt()
	{
		PlayerPrefs.SetInt("gun3Unlock", 1);
		PlayerPrefs.SetInt("minimap", 2);
		Level(7);
		Assert.Equal(14, GameController.enemiesShouldDie);
		Assert.Equal(12, Count("Deer"));
		Assert.Equal(700, Obj("Player").transform.position.x);
		Assert.True(Obj("Gun3").activeSelf);
		Assert.False(Obj("Gun2").activeSelf);
		Assert.False(Obj("Minimap").activeSelf);
		Engine.Run(10.1f);
		Assert.Equal(0, Count("SpawnPoint"));
		// Setting waveIndexCounter to 13 makes the next frame bring the deer from 12 to 14, with
		// one blip for each.
		GameController.waveIndexCounter = 13;
		Frame();
		Assert.Equal(14, Count("Deer"));
		Assert.Equal(14, Count("Blip"));
		// A second identical wave step must not add blips, so the count stays 14.
		GameController.waveIndexCounter = 13;
		Frame();
		Assert.Equal(14, Count("Blip"));
	}

	[Fact]
	public void KillsAlreadyMadeLowerTheTargetAndTheSpawns()
	{
		// Four kills made before level 5 loads lower both the target and the deer to 8, leaving no
		// object named from "Deer4(" and one from "Deer12(".
		UnityCallSDK.DeadEnemies = 4;
		Level(5);
		Assert.Equal(8, GameController.enemiesShouldDie);
		Assert.Equal(8, Count("Deer"));
		Assert.Equal(0, Count("Deer4("));
		Assert.Equal(1, Count("Deer12("));
	}

	[Fact]
	public void LevelsAboveElevenReuseSpawnPointsAndEvenLevelsUsePackTwo()
	{
		// Level 12 places the player at x 200 and spawns twelve boars and no deer.
		Level(12);
		Assert.Equal(200, Obj("Player").transform.position.x);
		Assert.Equal(12, Count("Boar"));
		Assert.Equal(0, Count("Deer"));
	}

	[Fact]
	public void PauseMenuStopsTimeAndResumeRestoresIt()
	{
		Answer("105", "3");
		Level(1);
		Assert.Equal(new[] { "0", " / 6", "100 / 0", "0 / 0" }, Engine.Labels);
		// Click already runs a frame, so the extra Frame draws the paused screen before its labels
		// are read.
		Click("pause");
		Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Sent("105"));
		Assert.Equal("Game Paused", Engine.Labels[0]);
		Assert.Single(Engine.Labels, l => l.StartsWith("Hint:"));
		Click("resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(GUI_Controller.resume);
	}

	[Fact]
	public void PausedRetryWithAnAdReloadsOnItsReplyAndHomeLeavesTheLevel()
	{
		Answer("113", "1");
		Level(1);
		UnityCallSDK.DeadEnemies = 2;
		Click("pause");
		// With 113 answered 1, retry shows Loading and sends 113 while time keeps running, and one
		// frame later the kill count is back to 0.
		Click("retry");
		Assert.True(Sent("113") && Obj("Loading").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Frame();
		Assert.Equal(0, UnityCallSDK.DeadEnemies);
		Assert.Equal(1, Time.timeScale);
		Frame();
		UnityCallSDK.DeadEnemies = 2;
		Click("pause");
		Click("home");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, UnityCallSDK.DeadEnemies);
	}

	[Fact]
	public void ReachingTheTargetWinsAndAdvancesProgress()
	{
		Answer("114", "1");
		Level(1);
		UnityCallSDK.DeadEnemies = 1;
		GUI_Controller.KilledAnimals = 6;
		// Six kills meet level 1's target, but the success screen only appears between 0.9 and 1.1
		// seconds later.
		Engine.Run(0.9f);
		Assert.DoesNotContain("Mission Success", Engine.Labels);
		Engine.Run(0.2f);
		Assert.Equal("Mission Success", Engine.Labels[0]);
		Assert.Single(Engine.Labels, l => l.StartsWith("Hint:"));
		Assert.True(Sent("114"));
		Assert.Equal(0, UnityCallSDK.DeadEnemies);
		Assert.Equal(2, Prefs("campaign1Completed"));
		Click("next");
		Frame();
		Assert.Equal(2, Prefs("currentLevel"));
		Assert.Equal(9, GameController.enemiesShouldDie);
	}

	[Theory]
	[InlineData(3, 1, 2)]
	[InlineData(1, 3, 3)]
	public void ProgressAdvancesOnlyFromTheHighestLevel(int current, int completed, int after)
	{
		Level(1);
		PlayerPrefs.SetInt("currentLevel", current);
		PlayerPrefs.SetInt("campaign1Completed", completed);
		GUI_Controller.KilledAnimals = 6;
		Engine.Run(1.1f);
		Assert.Equal(after, Prefs("campaign1Completed"));
	}

	[Fact]
	public void NextIsHiddenAfterLevelNineteen()
	{
		Level(1);
		PlayerPrefs.SetInt("currentLevel", 20);
		GUI_Controller.KilledAnimals = 6;
		Engine.Run(1.1f);
		Assert.DoesNotContain(Engine.Buttons, b => b.Key == "next");
		Assert.Contains(Engine.Buttons, b => b.Key == "retry");
	}

	/// <summary>
	/// Two kills plus missionrelive, with resume cleared, bring up the revive popup on the next
	/// frame.
	/// </summary>
	static void Die()
	{
		GUI_Controller.KilledAnimals = 2;
		GUI_Controller.resume = false;
		GUI_Controller.missionrelive = true;
		Frame();
	}

	[Fact]
	public void ReviveWithAnAdReloadsWithTheKillsKept()
	{
		Answer("53", "1");
		Level(1);
		Die();
		Assert.True(Obj("Relive").activeSelf && Obj("Relive/ADVideo").activeSelf);
		Assert.False(Obj("Joystick").activeSelf);
		Tap("Relive", "BuyRelivePackage");
		Assert.True(Sent("53"));
		Frame();
		Assert.Equal("恭喜成功复活", Obj("Relive/Tip/TipText").GetComponent<Text>().text);
		Assert.False(Obj("Relive").activeSelf);
		Assert.Equal(2, UnityCallSDK.DeadEnemies);
		// The reload keeps the two kills, so about two seconds on, the target drops from 6 to 4.
		Engine.Run(1.9f);
		Assert.Equal(6, GameController.enemiesShouldDie);
		Engine.Run(0.2f);
		Assert.Equal(4, GameController.enemiesShouldDie);
	}

	[Fact]
	public void ReviveWithoutAnAdStaysUnpaidAndClosingShowsTheFailure()
	{
		Answer("53", "2");
		// With 53 answered 2, buying goes to the 3 call, which is never reported paid, so the
		// popup stays until it is closed.
		Answer("3", "1");
		Answer("131", "3");
		Level(1);
		Die();
		Assert.True(Obj("Relive/AD").activeSelf);
		Assert.False(Obj("Relive/ADVideo").activeSelf || Obj("Relive/Heibao").activeSelf);
		Tap("Relive", "BuyRelivePackage");
		Engine.Run(0.1f);
		Assert.True(Sent("3"));
		Assert.True(Obj("Relive").activeSelf);
		Tap("Relive", "CloseRelivePackage");
		Frame();
		Assert.Equal("游戏失败", Engine.Labels[0]);
		Assert.True(Sent("131"));
		Assert.Equal(new[] { "retry", "home" }, Engine.Buttons.Select(b => b.Key));
	}

	[Fact]
	public void OutOfAmmoWithAnAdRefillsEveryWeapon()
	{
		Answer("52", "1");
		Level(1);
		Engine.Run(10.1f);
		Assert.True(Obj("Ammo").activeSelf && Obj("Ammo/AD").activeSelf);
		Tap("Ammo", "BuyAmmoPackage");
		Assert.True(Obj("Ammo/Text").activeSelf);
		Frame();
		Assert.Equal("恭喜成功补充子弹", Obj("Ammo/Tip/TipText").GetComponent<Text>().text);
		Assert.False(Obj("Ammo").activeSelf);
		foreach (string weapon in new[] { "Rifle", "Shotgun" })
			Assert.Equal((30, 120), (Obj(weapon).GetComponent<WeaponBehavior>().bulletsLeft, Obj(weapon).GetComponent<WeaponBehavior>().ammo));
		Assert.Contains("30 / 120", Engine.Labels);
	}

	[Fact]
	public void OutOfAmmoWithoutAnAdBuysAtOnceUnpaidOrClosesThePopup()
	{
		// With 52 answered 0, running out of ammo buys through the 2 call at once without a popup,
		// and the bullets stay 0.
		Answer("52", "0");
		Answer("2", "1");
		Level(1);
		Engine.Run(10.1f);
		Assert.True(Sent("2"));
		Assert.False(Obj("Ammo").activeSelf);
		Assert.Equal(0, GUI_Controller.totalbullets);
		// Changing the answer for 2 to 3 and clearing showammoobj lets the next frame open the
		// popup with Heibao.
		Answer("2", "3");
		GUI_Controller.showammoobj = false;
		Frame();
		Assert.True(Obj("Ammo").activeSelf && Obj("Ammo/Heibao").activeSelf);
		Time.timeScale = 0;
		Tap("Ammo", "CloseAmmoPackage");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("Ammo").activeSelf);
	}
}
