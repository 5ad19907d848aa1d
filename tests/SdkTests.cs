/*
 * These tests play the SDK's side of the link. Sdk posts an SDKCallU3D message as the plug-in's
 * own Send does and runs a frame, and Times counts exact log lines. The tests pin down when the ad
 * and banner timers query the plug-in, against scaled or unscaled time, and how the incoming ids
 * change timeScale, pause, scene and the pending revive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SdkTests : Play
{
	static void Sdk(string message)
	{
		Engine.UnitySendMessage("UnityCallSDK", "SDKCallU3D", message);
		Frame();
	}

	static int Times(string line) { return Engine.Log.Count(l => l == line); }

	[Fact]
	public void AdTimerAsksTheSdkOnlyDuringPlayAndShowsTheAdItsStateAllows()
	{
		Answer("106", "1,5");
		Boot();
		// Zeroing ad50time and answering 106 with "1,5" makes the first getAndRe come between 4.9
		// and 5.1 seconds. The 5 is the interval field, and state 1 leads to one 106 call.
		UnityCallSDK.Instance.ad50time = 0;
		Engine.Run(4.9f);
		Assert.Equal(0, Times("sdk <- getAndRe 106"));
		Engine.Run(0.2f);
		Assert.Equal(1, Times("sdk <- getAndRe 106"));
		Assert.Equal(1, Times("sdk <- 106"));
		// Ten stopped seconds add nothing, so the count waits another full 5 seconds of running
		// time.
		Time.timeScale = 0;
		Engine.Run(10);
		Time.timeScale = 1;
		Engine.Run(4.8f);
		Assert.Equal(1, Times("sdk <- getAndRe 106"));
		Engine.Run(0.3f);
		Assert.Equal(2, Times("sdk <- getAndRe 106"));
	}

	[Fact]
	public void BannerCyclesRunOnUnscaledTimeAndTheLongOneHandsBack()
	{
		Answer("104", "1,30,0,60");
		Boot();
		UnityCallSDK.Instance.bannerTimer30 = 0;
		// With time stopped, the 30-second banner still fires. After reply 150, the next show
		// needs 60 more seconds and leaves banner30 on and banner60 off.
		Time.timeScale = 0;
		Engine.Run(30.1f);
		Assert.Equal(1, Times("sdk <- getAndRe 104"));
		Assert.Equal(1, Times("sdk <- 104"));
		Sdk("150");
		Engine.Run(59.9f);
		Assert.Equal(1, Times("sdk <- 104"));
		Engine.Run(0.2f);
		Assert.Equal(2, Times("sdk <- 104"));
		Assert.True(UnityCallSDK.banner30);
		Assert.False(UnityCallSDK.banner60);
	}

	[Fact]
	public void SdkMessagesPauseResumeAndLeaveTheLevel()
	{
		Answer("109", "0");
		Level(1);
		Sdk("152");
		Assert.Equal(0, Time.timeScale);
		Sdk("153");
		Assert.Equal(1, Time.timeScale);
		Sdk("151");
		Assert.True(GUI_Controller.pause);
		// Resuming while the pause menu is up leaves time stopped at 0.
		Sdk("153");
		Assert.Equal(0, Time.timeScale);
		Sdk("102");
		Assert.True(Sent("109"));
		Sdk("802");
		Assert.Equal("Menu", Application.loadedLevelName);
		Time.timeScale = 1;
		Sdk("152");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void InterstitialReplyCancelsThePendingReviveAndAdCloseResumes()
	{
		Answer("53", "1");
		Level(1);
		GUI_Controller.resume = false;
		GUI_Controller.missionrelive = true;
		Frame();
		GUI_Controller.KilledAnimals = 2;
		Tap("Relive", "BuyRelivePackage");
		Frame();
		// Unlike the plain revive, where the target falls to 4 after about 2 seconds, a 113 reply
		// mid-reload leaves it at 6 after 2.5 seconds.
		Sdk("113");
		Engine.Run(2.5f);
		Assert.Equal(6, GameController.enemiesShouldDie);
		Time.timeScale = 0;
		Sdk("115");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, UnityCallSDK.adid);
	}
}
