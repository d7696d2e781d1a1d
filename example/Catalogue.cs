// The start's prefabs: every item, machine, other good and hazard that the code names, with the
// components and inspector values its scripts read. Item data comes from items.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using static Scenes;

public static partial class Catalogue
{
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	public static GameObject Once(string key, Func<GameObject> make) => made.TryGetValue(key, out GameObject g) && g ? g : made[key] = Engine.Asset(make);

	/// <summary>Forgets the prefabs (a fresh engine makes them anew).</summary>
	public static void Reset() { made.Clear(); items = null; }

	public static GameObject Plain(string name) => Once(name, () => new GameObject(name));
	public static GameObject Model(Transform parent)
	{
		GameObject m = Obj("model", parent.position, parent);
		m.Add<MeshRenderer>();
		m.Add<Animation>();
		return m;
	}
	public static ParticleEmitter Particles(string name) => Once(name, () =>
	{
		var g = new GameObject(name);
		g.Add<ParticleEmitter>();
		return g;
	}).particleEmitter;

	public static AudioSource SoundEffect => Once("SE", () =>
	{
		var g = new GameObject("SE");
		g.Add<AudioSource>();
		string[] names = "activate ahh coin exellent explosion great haai lightning move nice nnyu oee oh perfect steam thunderLight yummy".Split(' ');
		g.Add<SE>(s => { s.soundName = names; s.sound = names.Select(n => new AudioClip(n)).ToArray(); });
		return g;
	}).audio;

	public static GameObject FloatText => Hazards.Prefab<floatText>("floatText", (g, f) =>
	{
		f.tm = Obj("text", g.transform.position, g.transform).Add<TextMesh>(); f.tms = Obj("shade", g.transform.position, g.transform).Add<TextMesh>();
	});
	/// <summary>A burst of sprites on the screen; speeds are in thousandths of a pixel a second (up to 300 px/s). A centred
	/// one starts in the middle of the screen, the others where their caller puts them.</summary>
	public static GameObject GUIParticles(string name, bool center = false) => Hazards.Prefab<GUIParticle>(name, (g, p) =>
	{
		p.tex = Tex(name); p.particleNum = 5; p.initialMin = new[] { -300000, -300000 }; p.initialMax = new[] { 300000, 300000 }; p.initialPos = new int[2];
		p.life = 1; p.texSize = new Vector2(16, 16); p.center = center;
	});
	public static GameObject Explosion => Hazards.Prefab<fadeLight>("explosion", (g, f) => { g.Add<Light>(); f.fadeSeconds = 1; });

	public static GameObject NewsInstance => Once("newsInstance", () => { var g = new GameObject("newsInstance"); g.Add<newsInstance>(); return g; });

	/// <summary>A body that items are: a rigidbody with drag, a box on the items layer, a constant force and a model.</summary>
	static GameObject Body(string name)
	{
		var g = new GameObject(name) { layer = LayerMask.NameToLayer("items") };
		g.Add<Rigidbody>();
		g.Box(new Vector3(0.4f, 0.4f, 0.4f));
		g.Add<ConstantForce>();
		return g;
	}

	/// <summary>An item of the title's demo line.</summary>
	public static GameObject DemoItem(string gameName) => Once("OP " + gameName, () =>
	{
		GameObject g = Body(gameName);
		g.Add<itemOP>(i => { i.gameName = gameName; i.niceName = gameName; i.model = Model(g.transform); i.deathParticle = Particles("deathParticle"); });
		return g;
	});

	/// <summary>items.txt: gameName | niceName | price | ingredients, comma-separated | description.</summary>
	public static GameObject[] Items => items ?? (items = LoadItems());
	static GameObject[] items;

	static GameObject[] LoadItems()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "items.txt");
		return File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l =>
		{
			string[] f = l.Split('|').Select(x => x.Trim()).ToArray();
			return Once("item " + f[0], () =>
			{
				GameObject g = Body(f[0]);
				g.Add<item>(i =>
				{
					i.gameName = f[0]; i.niceName = f[1]; i.price = int.Parse(f[2], CultureInfo.InvariantCulture);
					i.ingredients = f[3].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
					i.description = f.Length > 4 ? f[4] : ""; i.icon = Tex(f[0] + "Icon"); i.texture = Tex(f[0]);
					i.model = Model(g.transform); i.deathParticle = Particles("deathParticle");
					GameObject fresh = Obj("freshParticle", g.transform.position, g.transform);
					i.freshParticle = fresh.Add<ParticleEmitter>();
					GameObject near = Obj("rejector", g.transform.position, g.transform);
					near.Add<SphereCollider>(c => { c.radius = 0.35f; c.isTrigger = true; });
					near.Add<rejector>(r => { r.body = g.rigidbody; r.reaction = Particles("reaction").gameObject; });
				});
				return g;
			});
		}).ToArray();
	}

	/// <summary>The reach marker that pads instantiate: a box on layer 11 that other arrows find, and its squares.</summary>
	public static GameObject Arrow => Hazards.Prefab<arrow>("arrow", (g, a) =>
	{
		g.Box(new Vector3(0.8f, 0.1f, 0.8f), true);
		a.square = Obj("square", g.transform.position, g.transform); a.square.Add<MeshRenderer>();
		a.squareS = Obj("squareS", g.transform.position, g.transform); a.squareS.Add<MeshRenderer>();
		a.arrowModel = Plain("arrowModel"); a.arrowTransModel = Plain("arrowTransModel");
	}, "arrowTarget");

}
