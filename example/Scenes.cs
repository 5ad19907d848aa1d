// The example host's scenes: the objects that the scripts look up or bind, built in code as Unity would load them; art and sounds are named blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while building is set, so the AddComponent and SetActive
/// calls below do not yet call Awake or OnEnable; Load does that for the new active objects once
/// the builder returns.
/// </summary>
public static class Scenes
{
	/// <summary>Registers Init, Menu and GamePlay1 in build order.</summary>
	public static void Register()
	{
		// Registration order sets the build index: Init is 0, Menu 1 and GamePlay1 2, so
		// Application.LoadLevel(1) loads Menu.
		Engine.AddScene("Init", Init);
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("GamePlay1", GamePlay1);
	}

	/// <summary>
	/// Every new object joins the scene at construction; an inactive one stays there, but
	/// GameObject.Find and tag searches skip it, and its children too.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>A tappable menu button: its script, an Image and an AudioSource for the click.</summary>
	static T Button<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject button = Make(name, parent);
		button.AddComponent<Image>();
		button.AddComponent<AudioSource>();
		return button.AddComponent<T>();
	}

	/// <summary>
	/// Assets carry only a name, which the show command prints for sprites and textures.
	/// </summary>
	static Sprite Sprite(string name) { return new Sprite { name = name }; }
	static AudioClip Click() { return new AudioClip { name = "click" }; }
	static GUIStyle Style(string name) { return new GUIStyle { name = name }; }

	static void Init()
	{
		Make("SDK").AddComponent<UnityCallSDK>();
		InitializeSDK init = Make("InitializeSDK").AddComponent<InitializeSDK>();
		init.Notice = Make("Notice");
		init.Loading = Make("Loading", null, false);
	}

	static void Menu()
	{
		// One Loading object is shared by all 16 level buttons.
		GameObject loading = Make("Loading", null, false);
		MenuController1 menu = Make("MenuController").AddComponent<MenuController1>();
		menu.Unlocklevel = Make("Unlocklevel");
		menu.compaign1 = Make("Campaign1");
		Campaign1_Unlock campaign = menu.compaign1.AddComponent<Campaign1_Unlock>();
		campaign.locked = new GameObject[16];
		campaign.unlocked = new GameObject[16];
		// For level i + 1 this makes Locked and Unlocked markers, both hidden, and a button named
		// by the number with a Label child; for i = 2 that is Locked3, Unlocked3 and button 3,
		// which "tap 3" reaches.
		for (int i = 0; i < 16; i++)
		{
			campaign.locked[i] = Make("Locked" + (i + 1), menu.compaign1, false);
			campaign.unlocked[i] = Make("Unlocked" + (i + 1), menu.compaign1, false);
			LevelButtonClicker clicker = Button<LevelButtonClicker>((i + 1).ToString(), menu.compaign1);
			clicker.loadcampaign = 1;
			clicker.Loading = loading;
			clicker.btnClick = Click();
			Label("Label", clicker.gameObject, (i + 1).ToString());
		}

		GameObject settings = Make("Settings");
		settings.AddComponent<SettingAnimationLoader>();
		musicController musicToggle = Button<musicController>("Music", settings);
		musicToggle.OnTexture = Sprite("musicOn");
		musicToggle.OffTexture = Sprite("musicOff");
		musicToggle.bgmusic = Make("BackgroundMusic");
		musicToggle.btnClick = Click();
		// Points at the Image that Button added to the same object.
		musicToggle.image = musicToggle.GetComponent<Image>();
		soundfxController soundToggle = Button<soundfxController>("Sound", settings);
		soundToggle.OnTexture = Sprite("soundOn");
		soundToggle.OffTexture = Sprite("soundOff");
		soundToggle.btnClick = Click();
		soundToggle.image = soundToggle.GetComponent<Image>();
		graphicsController graphicsToggle = Button<graphicsController>("Graphics", settings);
		graphicsToggle.HighTexture = Sprite("graphicsHigh");
		graphicsToggle.LowTexture = Sprite("graphicsLow");
		graphicsToggle.btnClick = Click();
		graphicsToggle.image = graphicsToggle.GetComponent<Image>();

		// The key panel starts closed, so its active KeyInput child is still not found by "type
		// KeyInput ..." until the panel is opened, for example with "open NumberPackage".
		GameObject keyPanel = Make("NumberPackage", null, false);
		KeyNumberPackage keys = keyPanel.AddComponent<KeyNumberPackage>();
		keys.succes = Make("KeySuccess", keyPanel, false);
		keys.field = Make("KeyFailure", keyPanel, false);
		keys.inputkey = Make("KeyInput", keyPanel).AddComponent<InputField>();
		GetPackageWithNumber gift = Make("Gift", settings).AddComponent<GetPackageWithNumber>();
		gift.NumberPackage = keyPanel;
		gift.Settingobject = settings;

		GameObject aboutWindow = Make("About", null, false);
		AboutUI about = aboutWindow.AddComponent<AboutUI>();
		about.companyName = Label("CompanyName", aboutWindow, "");
		// The background rects are 620 x 100, while the texts inside them get 600 x 240 and 600 x
		// 180.
		about._xyRect = Make("AgreementBackground", aboutWindow).AddComponent<RectTransform>();
		about._xyRect.sizeDelta = new Vector2(620, 100);
		about.xy = Label("Agreement", about._xyRect.gameObject, "");
		about.xy.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 240);
		about._zcRect = Make("PrivacyBackground", aboutWindow).AddComponent<RectTransform>();
		about._zcRect.sizeDelta = new Vector2(620, 100);
		about.zc = Label("Privacy", about._zcRect.gameObject, "");
		about.zc.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 180);
		about.phone = Make("Phone", aboutWindow);

		GameObject hover = Make("Hover");
		TextureController2 hoverTexture = hover.AddComponent<TextureController2>();
		hoverTexture.normalTex = new Texture2D { name = "moreGames" };
		hoverTexture.hoverTex = new Texture2D { name = "moreGamesHover" };
		// The GUITexture starts on the normal texture.
		hover.AddComponent<GUITexture>().texture = hoverTexture.normalTex;
	}

	static void GamePlay1()
	{
		// The relive window and all five children start hidden; the lines below hand the same
		// Heibao, ADVideo, AD and Tip objects to GUI_Controller too, so both scripts act on one
		// set.
		GameObject relive = Make("Relive", null, false);
		Relive reliveWindow = relive.AddComponent<Relive>();
		reliveWindow.Heibao = Make("Heibao", relive, false);
		reliveWindow.ADVideo = Make("ADVideo", relive, false);
		reliveWindow.AD = Make("AD", relive, false);
		reliveWindow.Text = Make("Text", relive, false);
		reliveWindow.Tip = Make("Tip", relive, false);
		Label("TipText", reliveWindow.Tip, "");

		// Unlike Relive, the Ammo root starts active; only its children are hidden.
		GameObject ammo = Make("Ammo");
		AmmoPackage ammoWindow = ammo.AddComponent<AmmoPackage>();
		ammoWindow.Heibao = Make("Heibao", ammo, false);
		ammoWindow.AD = Make("AD", ammo, false);
		ammoWindow.Text = Make("Text", ammo, false);
		ammoWindow.Tip = Make("Tip", ammo, false);
		Label("TipText", ammoWindow.Tip, "");

		GameObject radar = Make("Radar");
		// Prefab takes Blip and any children out of the scene, so searches do not find it and only
		// the copies Radar makes from it appear.
		radar.AddComponent<Radar>().radarprefab = Engine.Prefab(Make("Blip"));

		GameObject weapons = Make("!!!FPS Weapons");
		Make("Rifle", weapons).AddComponent<WeaponBehavior>();
		Make("Shotgun", weapons).AddComponent<WeaponBehavior>();

		GUI_Controller gui = Make("Controller").AddComponent<GUI_Controller>();
		gui.pausebtnstyle = Style("pause");
		gui.resumestyle = Style("resume");
		gui.retrystyle = Style("retry");
		gui.nextstyle = Style("next");
		gui.homestyle = Style("home");
		gui.textstyle = Style("text");
		gui.bulletstyle = Style("bullet");
		gui.titlestyle = Style("title");
		gui.hint1 = "Hint: aim for the heart.";
		gui.hint2 = "Hint: animals hear you run.";
		gui.hint3 = "Hint: reload behind cover.";
		gui.hint4 = "Hint: the radar shows every animal.";
		gui.hint5 = "Hint: stay downwind.";
		gui.hint6 = "Hint: a wounded animal charges.";
		gui.joystick = Make("Joystick");
		gui.playerRadarScript = radar;
		gui.ReliveObj = relive;
		gui.AmmoObj = ammo;
		gui.Loading = Make("Loading", null, false);
		gui.Heibao = reliveWindow.Heibao;
		gui.ADVideo = reliveWindow.ADVideo;
		gui.AD = reliveWindow.AD;
		gui.Tip = reliveWindow.Tip;

		GameController game = Make("GameController").AddComponent<GameController>();
		game.player = Make("Player");
		game.playerRadarScript = radar;
		// Eleven spawn points at x = 100 * (i + 1) and z = 50: SpawnPoint1 at 100, SpawnPoint11 at
		// 1100.
		game.playerPosition = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			game.playerPosition[i] = Make("SpawnPoint" + (i + 1));
			game.playerPosition[i].transform.position = new Vector3 { x = 100 * (i + 1), z = 50 };
		}
		game.enemyPackToInstantiate01 = Pack("Deer");
		game.enemyPackToInstantiate02 = Pack("Boar");
		game.minimap = Make("Minimap");
		game.gunsShop = new GameObject[19];
		// Nineteen gun objects, all hidden.
		for (int i = 0; i < 19; i++) game.gunsShop[i] = Make("Gun" + (i + 1), null, false);
		game.mainlight = Make("MainLight").AddComponent<Light>();
		game.bgmusic = Make("BackgroundMusic");
		game.bgmusic2 = Make("AmbientSound");
		game.playerupper = Make("PlayerUpper", null, false);
		// Player1 is a child of Player, so hiding Player hides it too.
		game.player1 = Make("Player1", game.player);
		game.cam11 = Make("Camera");
		game.weapon1 = Make("Weapon", null);
	}

	/// <summary>
	/// Builds 12 prefabs named the animal plus 1 to 12, kept out of the scene; Instantiate copies
	/// the Enemy tag, so the clones are what Radar.callFunction finds, while these originals are
	/// not.
	/// </summary>
	static GameObject[] Pack(string animal)
	{
		GameObject[] pack = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			pack[i] = Engine.Prefab(Make(animal + (i + 1)));
			pack[i].tag = "Enemy";
		}
		return pack;
	}
}
