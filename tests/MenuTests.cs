/*
 * These tests exercise the start-up and menu scenes. The SDK answers are set before Boot, which
 * loads Init and runs 3.2 seconds so the flow ends in the menu. Taps and reloads then check the
 * settings prefs and sprites, the level buttons, the unlock purchase, the About texts and the gift
 * key. Because prefs and statics outlive scene loads, a test can reload Menu and still see what it
 * changed earlier.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Nothing is sent by 2.9 seconds; by 3.2 the 800 and 500 calls have gone out. On 800 the
	/// plug-in first sends the company and the channel and then 801. The banner answer "1,30,0,60"
	/// yields id 104 with times of 30 and 60 from its second and fourth fields.
	/// </summary>
	[Fact]
	public void StartUpReadsTheSdkAndLoadsTheMenu()
	{
		Answer("company", "金凤凰");
		Answer("channel", "9483");
		Answer("104", "1,30,0,60");
		Answer("106", "1,0");
		Engine.Load("Init");
		GameObject notice = Obj("Notice"), loading = Obj("Loading");
		Engine.Run(2.9f);
		Assert.False(Sent("800"));
		Engine.Run(0.3f);
		Assert.True(Sent("800") && Sent("500"));
		Assert.False(notice.activeSelf);
		Assert.True(loading.activeSelf);
		Assert.Equal("金凤凰", UnityCallSDK.Instance.companyName);
		Assert.Equal("9483", UnityCallSDK.channel);
		Assert.Equal("104", UnityCallSDK.bannerid);
		Assert.Equal(30, UnityCallSDK.Instance.bannerTime30);
		Assert.Equal(60, UnityCallSDK.Instance.bannerTime60);
		Assert.Equal(50, UnityCallSDK.Instance.ad50timer);
		Assert.True(UnityCallSDK.finishInitialize);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Of the three banner answers, 128 is taken, and its fields give times of 20 and 90; banner30
	/// is false, and ad50bool is false with no answer for 106.
	/// </summary>
	[Fact]
	public void BannerSetUpTakesTheLastAvailableIdAndAZeroIntervalTurnsTheShortCycleOff()
	{
		Answer("104", "1,0,0,60");
		Answer("126", "2,40,0,70");
		Answer("128", "3,20,0,90");
		Boot();
		Assert.Equal("128", UnityCallSDK.bannerid);
		Assert.False(UnityCallSDK.banner30);
		Assert.Equal(20, UnityCallSDK.Instance.bannerTime30);
		Assert.Equal(90, UnityCallSDK.Instance.bannerTime60);
		Assert.False(UnityCallSDK.Instance.ad50bool);
	}

	/// <summary>
	/// Music starts at 1 and is stored as 2 when off. Turning sound off before turning music back
	/// on keeps the log at a single click.
	/// </summary>
	[Fact]
	public void MusicToggleFlipsTheSettingSpriteAndBackgroundMusic()
	{
		Boot();
		Assert.Equal(1, Prefs("music"));
		Tap("Music");
		Frame();
		Assert.Equal(2, Prefs("music"));
		Assert.Equal("musicOff", Obj("Music").GetComponent<Image>().sprite.name);
		Assert.False(Obj("BackgroundMusic").activeSelf);
		Assert.Single(Engine.Log, "play click");
		Tap("Sound");
		Tap("Music");
		Frame();
		Assert.Equal(1, Prefs("music"));
		Assert.True(Obj("BackgroundMusic").activeSelf);
		Assert.Single(Engine.Log, "play click");
		// Music is left off, so level 1 loads with both background music and ambient sound
		// inactive.
		Tap("Music");
		Tap("1");
		Engine.Run(1.6f);
		Assert.False(Obj("BackgroundMusic").activeSelf || Obj("AmbientSound").activeSelf);
	}

	/// <summary>
	/// Switching sound off logs no click; only the switch back to 1 plays one.
	/// </summary>
	[Fact]
	public void SoundToggleClicksOnlyWhenSwitchingOn()
	{
		Boot();
		Assert.Equal(1, Prefs("soundfx"));
		Tap("Sound");
		Frame();
		Assert.Equal(2, Prefs("soundfx"));
		Assert.Equal("soundOff", Obj("Sound").GetComponent<Image>().sprite.name);
		Assert.DoesNotContain("play click", Engine.Log);
		Tap("Sound");
		Assert.Equal(1, Prefs("soundfx"));
		Assert.Contains("play click", Engine.Log);
	}

	/// <summary>
	/// Quality starts at 2, and one tap sets 1 with the high sprite; level 1 then lights at 0.6
	/// with soft shadows.
	/// </summary>
	[Fact]
	public void GraphicsToggleSetsTheLevelsLight()
	{
		Boot();
		Assert.Equal(2, Prefs("Quality"));
		Tap("Graphics");
		Frame();
		Assert.Equal(1, Prefs("Quality"));
		Assert.Equal("graphicsHigh", Obj("Graphics").GetComponent<Image>().sprite.name);
		Tap("1");
		Engine.Run(1.6f);
		Light light = Obj("MainLight").GetComponent<Light>();
		Assert.Equal(0.6f, light.intensity);
		Assert.Equal(LightShadows.Soft, light.shadows);
	}

	[Fact]
	public void LevelSelectShowsTheLevelsReached()
	{
		Boot();
		Assert.True(Obj("Unlocked1").activeSelf && Obj("Locked2").activeSelf);
		Assert.False(Obj("Locked1").activeSelf || Obj("Unlocked2").activeSelf);
		// Refresh re-reads campaign1Completed, so three completed levels show 3 unlocked and 4
		// locked.
		PlayerPrefs.SetInt("campaign1Completed", 3);
		Obj("Campaign1").GetComponent<Campaign1_Unlock>().Refresh();
		Assert.True(Obj("Unlocked3").activeSelf && Obj("Locked4").activeSelf);
		Assert.False(Obj("Locked3").activeSelf || Obj("Unlocked4").activeSelf);
	}

	/// <summary>
	/// The tapped label turns red at once. The 113 call and the load of GamePlay1, which level 2
	/// also uses, both follow between 1.4 and 1.6 seconds after the tap.
	/// </summary>
	[Fact]
	public void LevelButtonShowsAnInterstitialThenLoadsTheLevel()
	{
		Answer("113", "1");
		Boot();
		Tap("2");
		Assert.Equal(Color.red, Obj("2").GetComponentInChildren<Text>().color);
		Assert.Contains("play click", Engine.Log);
		GameObject loading = Obj("Loading");
		Engine.Run(1.4f);
		Assert.False(Sent("113"));
		Engine.Run(0.2f);
		Assert.Equal(2, Prefs("currentLevel"));
		Assert.True(Sent("113") && loading.activeSelf);
		Assert.Equal("GamePlay1", Application.loadedLevelName);
	}

	[Fact]
	public void PaidUnlockOpensAllLevelsAndUnpaidChangesNothing()
	{
		Boot();
		// The first call is never reported back, so progress stays at 1; once reportsPayments is
		// set, the reply opens all 16 levels and hides the Unlocklevel popup.
		UnityCallSDK.U3dCallSDK("1", "1");
		Engine.Run(0.1f);
		Assert.Equal(1, Prefs("campaign1Completed"));
		com.xstargame.sdk.U3dPlugin.reportsPayments = true;
		UnityCallSDK.U3dCallSDK("1", "1");
		Engine.Run(0.1f);
		Assert.Equal(16, Prefs("campaign1Completed"));
		Assert.False(Obj("Unlocklevel").activeSelf);
		Assert.True(Obj("Unlocked16").activeSelf);
		Assert.False(Obj("Locked16").activeSelf);
	}

	[Fact]
	public void AboutShowsTheCompanyAndItsTexts()
	{
		Answer("company", "金凤凰");
		Answer("100", "1");
		Boot();
		Obj("About").SetActive(true);
		Engine.Run(0.1f);
		Assert.Equal("金凤凰", Obj("CompanyName").GetComponent<Text>().text);
		Assert.True(Obj("Phone").activeSelf);
		Assert.StartsWith("用户协议", Obj("Agreement").GetComponent<Text>().text);
		Assert.StartsWith("隐私政策", Obj("Privacy").GetComponent<Text>().text);
		Assert.Equal(260, Obj("AgreementBackground").GetComponent<RectTransform>().sizeDelta.y);
		Assert.Equal(200, Obj("PrivacyBackground").GetComponent<RectTransform>().sizeDelta.y);
		// Reopening About re-reads 100, and the answer 3 hides Phone.
		Answer("100", "3");
		Obj("About").SetActive(false);
		Obj("About").SetActive(true);
		Assert.False(Obj("Phone").activeSelf);
		// After another company name is passed and Menu reloads, the agreement background shrinks
		// from 260 to 100.
		UnityCallSDK.Instance.GetCompanyName("其他公司");
		Application.LoadLevel("Menu");
		Frame();
		Obj("About").SetActive(true);
		Engine.Run(0.1f);
		Assert.Equal(100, Obj("AgreementBackground").GetComponent<RectTransform>().sizeDelta.y);
	}

	[Fact]
	public void CompanyNamesMapByFirstMatch()
	{
		// A string holding two names maps to cchl, and an unlisted name maps to None.
		Assert.Equal(AboutUI.CompanyName.cchl, AboutUI.GYManager.GetName("璀璨互联 璀璨时空"));
		Assert.Equal(AboutUI.CompanyName.None, AboutUI.GYManager.GetName("其他公司"));
	}

	static void EnterKey(string key)
	{
		Obj("KeyInput").GetComponent<InputField>().text = key;
		Tap("NumberPackage", "CheckKey");
	}

	[Fact]
	public void GiftKeyGivesRevivesOnce()
	{
		// This channel together with 130 answered 3 shows the Gift button.
		Answer("channel", "9488");
		Answer("130", "3");
		Boot();
		Tap("Gift");
		Assert.True(Obj("NumberPackage").activeSelf);
		Assert.False(Obj("Settings").activeSelf);
		Frame();
		// The eleven-character key grants 8 revives to both the pref and ReliveNum, and the popup
		// closes within 1.6 seconds.
		EnterKey("A1B2C3D4E5F");
		Assert.True(Obj("KeySuccess").activeSelf);
		Assert.Equal(8, Prefs("relive"));
		Assert.Equal(8, UnityCallSDK.ReliveNum);
		Engine.Run(1.6f);
		Assert.False(Obj("NumberPackage").activeSelf);
		Application.LoadLevel("Menu");
		Frame();
		Obj("NumberPackage").SetActive(true);
		Frame();
		// The same key fails after a menu reload and leaves relive at 8, so it works only once.
		EnterKey("A1B2C3D4E5F");
		Assert.True(Obj("KeyFailure").activeSelf);
		Assert.Equal(8, Prefs("relive"));
	}

	[Fact]
	public void GiftKeyOfAnotherLengthFailsAndTheButtonNeedsTheChannel()
	{
		Answer("channel", "9000");
		Answer("130", "1");
		Boot();
		Assert.False(Obj("Gift").activeSelf);
		Obj("NumberPackage").SetActive(true);
		Frame();
		// Ten characters fail, and relive stays 0.
		EnterKey("A1B2C3D4E5");
		Assert.True(Obj("KeyFailure").activeSelf);
		Assert.Equal(0, Prefs("relive"));
	}

	[Fact]
	public void QuitGoesToTheSdk()
	{
		Boot();
		Tap("Campaign1", "SendQuit");
		Assert.True(Sent("111"));
	}

	[Fact]
	public void HoverSwapsTheTexture()
	{
		Boot();
		Tap("Hover", "OnMouseEnter");
		Assert.Equal("moreGamesHover", Obj("Hover").GetComponent<GUITexture>().texture.name);
		Tap("Hover", "OnMouseExit");
		Assert.Equal("moreGames", Obj("Hover").GetComponent<GUITexture>().texture.name);
	}
}
