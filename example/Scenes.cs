// The start's scenes and assets: what a Unity project keeps as scene and prefab files, built in
// code. Art, sound and skins are blank placeholders known by their names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	public static Texture Tex(string name) => textures.TryGetValue(name, out Texture t) ? t : textures[name] = new Texture2D(64, 64) { name = name };
	public static Texture[] Textures(string prefix, int count) => Enumerable.Range(0, count).Select(i => Tex(prefix + i)).ToArray();

	static readonly string[] styleNames = ("black buttonCursor clock closeButton darkBox earnt glowBox large loss message messageShadow money moneyShadow " +
		"netgain news paragraph sm small sms smshade statusBar statusBarBack storageBox storageLabel tabBox tabOff tabOn thinRing white windowLabel item machine").Split(' ');
	/// <summary>A skin holding every style name that the scripts ask for.</summary>
	public static GUISkin Skin(string name) => new GUISkin { name = name, customStyles = styleNames.Select(s => new GUIStyle(s)).ToArray() };

	/// <summary>A scene object, optionally under a parent, with the given components.</summary>
	public static GameObject Obj(string name, Vector3 position, Transform parent = null, params Type[] components)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.position = position;
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}
	public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}
	public static BoxCollider Box(this GameObject g, Vector3 size, bool trigger = false) => g.Add<BoxCollider>(c => { c.size = size; c.isTrigger = trigger; });

	public static void RegisterAll()
	{
		Engine.RegisterScene("logo", Logo);
		Engine.RegisterScene("system", SystemScene);
		Engine.RegisterScene("opening", Opening);
		Engine.RegisterScene("openingCG", OpeningCG);
		Engine.RegisterScene("testScene", TestScene);
		Engine.RegisterScene("itemShowcase", ItemShowcase);
	}

	static GameObject MainCamera(Vector3 position, Vector3 euler)
	{
		GameObject cam = Obj("Main Camera", position);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(euler);
		cam.Add<Camera>();
		return cam;
	}
	static void Logo() => Obj("logo", Vector3.zero).Add<logo>(l => l.bg = Tex("logo"));

	static void SystemScene()
	{
		GameObject g = Obj("system", Vector3.zero);
		g.Add<system>(s =>
		{
			s.items = Catalogue.Items; s.itemsFound = new bool[s.items.Length];
			s.machines = Catalogue.Machines; s.others = Catalogue.Others;
			s.SE = Catalogue.SoundEffect; s.blackOut = Tex("blackOut"); s.placeHolderTex = Tex("placeHolder"); s.recipeIcon = Tex("recipeIcon");
			s.maxStorage = 999; s.housePrice = new[] { 1000, 3000, 8000, 20000, 50000 };
			s.fieldName = new[] { "Home", "Field 2", "Field 3", "Field 4", "Field 5", "Field 6", "Field 7", "Field 8" };
			s.indicatorArrow = Catalogue.Plain("indicatorArrow"); s.bomb = Catalogue.Plain("bomb");
			s.chargeCoefficient = 1;
		});
		g.Add<news>(n => n.newsInstance = Catalogue.NewsInstance);
		Obj("recipeData", Vector3.zero).Add<recipeData>();
	}

	static void Opening()
	{
		MainCamera(new Vector3(3, 4, -7), new Vector3(25, 0, 0));
		Obj("title", Vector3.zero).Add<opening>(o =>
		{
			o.menuSkin = Skin("menuSkin"); o.titleTex = Tex("title"); o.pressAnyKeyTex = Tex("pressAnyKey"); o.blackOut = Tex("blackOut");
		});
		Obj("floor", new Vector3(3, -0.5f, 0)).Box(new Vector3(12, 1, 4));
		// The demo line: the storage figure drops a tape and a bread at x = 1, the pad there pushes
		// them 3 units along x into the maker, which turns the tape into a hum.
		Obj("storageOP", new Vector3(1, 1.5f, 0)).Add<storageOP>(s => { s.i1 = Catalogue.DemoItem("cassetTape"); s.i2 = Catalogue.DemoItem("bread"); });
		GameObject pad = Obj("pushPadOP", new Vector3(1, 0, 0));
		pad.transform.rotation = Quaternion.Euler(0, 90, 0);
		pad.Box(new Vector3(0.8f, 0.6f, 0.8f), true);
		pad.Add<pushPadOP>(p => { p.pushForce = 3; p.model = Catalogue.Model(pad.transform); });
		GameObject maker = Obj("makerOP", new Vector3(4.5f, 0.5f, 0));
		maker.transform.rotation = Quaternion.Euler(0, 90, 0);
		maker.Box(new Vector3(1, 1, 1), true);
		GameObject comeOut = Obj("comeOut", new Vector3(5.5f, 0.3f, 0), maker.transform);
		maker.Add<makerOP>(m =>
		{
			m.pushForce = 2; m.model = Catalogue.Model(maker.transform); m.comeOut = comeOut.transform;
			m.product = Catalogue.DemoItem("hum"); m.nuke = Catalogue.Particles("nuke").gameObject; m.nukeLight = Catalogue.Plain("nukeLight");
		});
	}

	/// <summary>Every item in a row, the camera panning along it. Started on its own, it fetches the system first.</summary>
	static void ItemShowcase()
	{
		Obj("redirect", Vector3.zero).Add<systemRedirect>();
		Obj("items", Vector3.zero);
		Obj("ground", new Vector3(0, -0.5f, 0)).Box(new Vector3(1000, 1, 10));
		MainCamera(new Vector3(5, 1.5f, -4), new Vector3(10, 0, 0)).Add<showcase>();
	}

	static void OpeningCG() => Obj("openingCG", Vector3.zero).Add<openingCG>(o =>
	{
		o.menuSkin = Skin("menuSkin"); o.subtitle = Skin("subtitle"); o.blackOut = Tex("blackOut");
		o.firstOPG = Textures("firstOPG", 2); o.showFirstOPG = true;
	});
}
