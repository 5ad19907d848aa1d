// The example host: plays Unity's part for the scripts, running frames and handing them the player's taps, typed one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.xstargame.sdk;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Scenes must be registered before Load, which looks the name up in that list and builds Init
	/// at once rather than on a later frame; the loop then runs one command per input line until
	/// the input ends.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("Init");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Command(line);
		}
	}

	public static void Command(string line)
	{
		// Splitting into at most three parts keeps the spaces of the last one, so "type KeyInput
		// ab cd" gives words[2] = "ab cd"; an empty or blank line gives words[0] = "" and does
		// nothing, while a command lacking its second word throws.
		string[] words = line.Trim().Split(' ', 3);
		string rest = words.Length > 2 ? words[2] : "";
		switch (words[0])
		{
			case "": break;
			case "wait": Engine.Run(Number(words[1])); break;
			// Without a third word the tap sends OnMouseDown; with one, that word is the method
			// sent.
			case "tap": Active(words[1], o => o.SendMessage(words.Length > 2 ? rest : "OnMouseDown")); break;
			case "type": Active(words[1], o => o.GetComponent<InputField>().text = rest); break;
			case "click": Engine.Click(Number(words[1]), Number(rest)); break;
			case "open":
			case "close":
				// Searched over all scene objects, inactive ones too, since GameObject.Find in
				// Active sees only active objects and so could not reach a closed window.
				GameObject window = Engine.Objects.FirstOrDefault(o => o.name == words[1]);
				if (window) window.SetActive(words[0] == "open");
				else Console.WriteLine("no object " + words[1]);
				break;
			case "answer": U3dPlugin.answers[words[1]] = rest; break;
			case "sdk":
				if (words[1] == "1" || words[1] == "2" || words[1] == "3") Console.WriteLine("purchase replies come only from the billing stand-in");
				else Engine.UnitySendMessage("UnityCallSDK", "SDKCallU3D", words[1]);
				break;
			case "set":
				string[] name = words[1].Split('.');
				// A name without a dot makes name[1] throw; the value text is converted to the
				// field's type with the invariant culture, so decimals use a point.
				Type type = typeof(UnityCallSDK).Assembly.GetType(name[0]);
				FieldInfo field = type == null ? null : type.GetField(name[1], BindingFlags.Public | BindingFlags.Static);
				if (field == null) Console.WriteLine("no static field " + words[1]);
				else field.SetValue(null, Convert.ChangeType(rest, field.FieldType, CultureInfo.InvariantCulture));
				break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Active(string name, Action<GameObject> act)
	{
		GameObject target = GameObject.Find(name);
		if (target) act(target);
		else Console.WriteLine("no active object " + name);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			string path = o.name;
			// Walks up the parents, so a level button's label shows as Campaign1/3/Label.
			for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			Text text = o.GetComponent<Text>();
			InputField input = o.GetComponent<InputField>();
			Image image = o.GetComponent<Image>();
			GUITexture texture = o.GetComponent<GUITexture>();
			RectTransform rect = o.GetComponent<RectTransform>();
			Console.WriteLine("  " + path + (text != null ? " text \"" + text.text.Replace("\n", "\\n") + "\"" + (text.color.a > 0 ? " " + text.color : "") : "")
				+ (input != null ? " input \"" + input.text + "\"" : "") + (image != null && image.sprite != null ? " sprite " + image.sprite.name : "")
				+ (texture != null ? " texture " + texture.texture.name : "") + (rect != null ? " size " + rect.sizeDelta.x + " x " + rect.sizeDelta.y : ""));
		}
		foreach (string label in Engine.Labels) Console.WriteLine("  label \"" + label + "\"");
		foreach (var button in Engine.Buttons) Console.WriteLine("  button " + button.Key + " at " + button.Value);
	}
}
