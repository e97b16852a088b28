// The host's part: what the Unity player and the editor's scenes would do here. It registers a
// builder for every scene, loads "main menu", then runs the typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static exAtlas atlas;

	public static void start()
	{
		Engine.scenes["main menu"] = MenuScene.build;
		for (int i = 1; i <= 5; i++)
			Engine.scenes["fon" + i] = LevelScene.build;
		Engine.scenes["congratulations"] = () => new GameObject("Congratulations").AddComponent<exSpriteFont>().text = "Congratulations! Every level is cleared.";
		Application.LoadLevel("main menu");
		Engine.frame();
	}

	public static void Main()
	{
		start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// as the player's log would, a failing command reports and the session goes on
			try { command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	/// <summary>
	/// click PATH, drag PATH X, swipe DX, wait SECONDS, print PATH.
	/// </summary>
	public static void command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		GameObject go = w.Length > 1 && w[0] != "wait" && w[0] != "swipe" ? Engine.find(w[1]) : null;
		if (go == null && w.Length > 1 && w[0] != "wait" && w[0] != "swipe")
		{
			Console.WriteLine("no object " + w[1]);
			return;
		}
		switch (w[0])
		{
		case "click":
			Engine.click(go);
			Engine.frame();
			break;
		case "drag":
			Input.mousePosition = new Vector3(number(w[2]), go.transform.position.y, 0);
			Engine.mouse(go, "OnMouseDown");
			Engine.mouse(go, "OnMouseDrag");
			Engine.mouse(go, "OnMouseUp");
			Engine.frame();
			break;
		case "swipe":
			Input.touches = new Touch[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(number(w[1]), 0) } };
			Engine.frame();
			Input.touches = new Touch[0];
			break;
		case "wait":
			Engine.run(number(w[1]));
			break;
		case "print":
			print(go.transform, w[1]);
			break;
		default:
			Console.WriteLine("commands: click PATH, drag PATH X, swipe DX, wait SECONDS, print PATH");
			break;
		}
	}

	static float number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Every active text and sprite under t, one a line, with its path.
	/// </summary>
	static void print(Transform t, string path)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		exSpriteFont f = t.GetComponent<exSpriteFont>();
		if (f != null && f.enabled && f.renderer.enabled && f.text != string.Empty)
			Console.WriteLine(path + ": " + f.text.Replace("\n", " "));
		exSprite s = t.GetComponent<exSprite>();
		if (s != null && s.enabled && s.renderer.enabled && s.spriteName != string.Empty)
			Console.WriteLine(path + " [" + s.spriteName + "]");
		Cannon c = t.GetComponent<Cannon>();
		if (c != null)
			Console.WriteLine(path + " turret " + c.type + " level " + c.upgradeInd);
		Enemy e = t.GetComponent<Enemy>();
		if (e != null)
			Console.WriteLine(path + " enemy " + e.type + " health " + e.health + " at " + Mathf.RoundToInt(e.levelX));
		AudioSource a = t.GetComponent<AudioSource>();
		if (a != null)
			Console.WriteLine(path + " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture));
		for (int i = 0; i < t.childCount; i++)
			print(t.GetChild(i), path + "/" + t.GetChild(i).name);
	}

	// ---- scene building helpers ----

	/// <summary>
	/// What both scenes hold: the sound, the loading panel, the achievements, and one blank atlas
	/// listing the sprite names the code asks for (buttons add their own).
	/// </summary>
	public static void common()
	{
		atlas = new exAtlas("atk", "rate_of_fire", "ammo", "fire_range", "empty poster", "life", "base_0_def",
			"machinegun", "heavygun", "saw", "lightning", "unit", "unit2", "parashut", "armored_bug", "walker1", "walker2",
			"m1_poster", "h1_poster", "s1_poster", "l1_poster", "tw_gold", "tw_silver", "tw_bronz",
			"underbutton_red", "underbutton_blue", "underbutton_yellow", "stars0", "stars1", "stars2", "stars3");
		for (int i = 1; i <= Achivements.TOTAL_ACHIEVEMENTS; i++)
			atlas.names.Add("Achievement_" + i);
		for (int i = 1; i <= 8; i++)
			atlas.names.Add("rank" + i);
		Upgrades.initialize();
		foreach (string pref in new string[] { "b", "m", "h", "s", "l" })
			foreach (Upgrade u in Upgrades.getUpgrByPref(pref).Values)
				atlas.names.Add(u.icon);

		add<SoundManager>(null, "SoundManager");
		add<LoadingPanel>(null, "LoadingPanel");
		add<Achivements>(null, "Achivements");
	}

	public static TextAsset data(string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "data")))
			dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		return new TextAsset(File.ReadAllText(Path.Combine(dir, "data", file)));
	}

	public static GameObject obj(string name, Transform parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A child named name carrying a T, filled like a scene object would be.
	/// </summary>
	public static T add<T>(Transform parent, string name, float x = 0, float y = 0) where T : Component, new()
	{
		return (T)add(typeof(T), parent, name, x, y);
	}

	static Component add(Type type, Transform parent, string name, float x, float y)
	{
		GameObject go = obj(name, parent, x, y);
		if (typeof(MouseInteractive).IsAssignableFrom(type) || type == typeof(exSprite))
			atlas.names.AddRange(new string[] { name, name + "_over" });
		if (type == typeof(GameObject) || type == typeof(Transform))
			return go.transform;
		if (typeof(MouseInteractive).IsAssignableFrom(type) || type == typeof(MovieClip) || type == typeof(BackBg))
			sprite(go, name);
		Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		if (c is exSprite)
			((exSprite)c).SetSprite(atlas, atlas.GetIndexByName(name));
		if (c is exButton)
		{
			((exButton)c).normalTexture = name;
			((exButton)c).overTexture = name + "_over";
		}
		fill(c);
		return c;
	}

	static exSprite sprite(GameObject go, string name)
	{
		exSprite s = go.AddComponent<exSprite>();
		s.SetSprite(atlas, atlas.GetIndexByName(name));
		return s;
	}

	static readonly Type[] leaves = { typeof(Transform), typeof(exSprite), typeof(exSpriteFont), typeof(MouseInteractive), typeof(exButton), typeof(MovieClip), typeof(Slider), typeof(UnitInfoPanel), typeof(BackBg), typeof(AudioSource), typeof(ParticleSystem) };

	/// <summary>
	/// Fills the unset public fields of c whose type is a plain scene piece (a sprite, a text, a
	/// button, a transform, a game object) with new child objects named after the field.
	/// </summary>
	public static void fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null && !(f.GetValue(c) is UnityEngine.Object && !(UnityEngine.Object)f.GetValue(c)))
				continue;
			if (f.FieldType == typeof(GameObject))
				f.SetValue(c, obj(f.Name, c.transform));
			else if (f.FieldType == typeof(Material) || f.FieldType == typeof(AudioClip))
				f.SetValue(c, Activator.CreateInstance(f.FieldType));
			else if (f.FieldType == typeof(exAtlas))
				f.SetValue(c, atlas);
			else if (Array.IndexOf(leaves, f.FieldType) >= 0)
				f.SetValue(c, add(f.FieldType, c.transform, f.Name, 0, 0));
		}
	}
}
