using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.xstargame.sdk;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes from the start-up, with the engine, the SDK stand-in and the scripts' statics as in a new process.</summary>
public abstract class Play
{
	static readonly Dictionary<FieldInfo, object> fresh = new[] { typeof(UnityCallSDK), typeof(GUI_Controller), typeof(GameController) }
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral).ToDictionary(field => field, field => field.GetValue(null));

	protected Play()
	{
		Engine.Reset();
		U3dPlugin.answers.Clear();
		U3dPlugin.reportsPayments = false;
		foreach (var field in fresh) field.Key.SetValue(null, field.Value);
		Scenes.Register();
	}

	protected static void Answer(string id, string text) { U3dPlugin.answers[id] = text; }

	/// <summary>The Init scene's start-up, which ends in the menu.</summary>
	protected static void Boot()
	{
		Engine.Load("Init");
		Engine.Run(3.2f);
	}

	/// <summary>Boots and taps the menu's level button.</summary>
	protected static void Level(int level)
	{
		Boot();
		Tap(level.ToString());
		Engine.Run(1.6f);
	}

	protected static void Tap(string name, string method = "OnMouseDown") { GameObject.Find(name).SendMessage(method); }
	protected static void Frame() { Engine.Frame(1f / 30); }
	/// <summary>An object of the scene, active or not, by its name or the end of its path, as "Ammo/Tip/TipText".</summary>
	protected static GameObject Obj(string path) { return Engine.Objects.First(o => Path(o).EndsWith("/" + path)); }

	static string Path(GameObject o)
	{
		return (o.transform.parent == null ? "" : Path(o.transform.parent.gameObject)) + "/" + o.name;
	}
	protected static bool Sent(string id) { return Engine.Log.Contains("sdk <- " + id); }
	protected static int Prefs(string key) { return PlayerPrefs.GetInt(key); }
	protected static int Count(string prefix) { return Engine.Objects.Count(o => o.name.StartsWith(prefix)); }

	/// <summary>Clicks the IMGUI button of that style drawn in the last frame and runs a frame.</summary>
	protected static void Click(string style)
	{
		Rect r = Engine.Buttons.First(b => b.Key == style).Value;
		Engine.Click(r.x + 1, r.y + 1);
		Frame();
	}
}
