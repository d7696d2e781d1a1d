// The start's machine and other-goods prefabs: each machine with its machine component (name,
// price, fee, icon, description), its own script and the parts and values that script reads.
using System;
using System.Linq;
using UnityEngine;
using static Scenes;

public static partial class Catalogue
{
	/// <summary>
	/// A new array is built on each read, but every entry goes through Once under "machine " plus
	/// its game name, so repeated reads return the same prefabs in the same order.
	/// </summary>
	public static GameObject[] Machines => new[]
	{
		Machine<pushPad>("pushPad", "Push Pad", 10, "Pushes what sits on it.", (g, p) => { p.pushForce = 3; p.model = ModelOf(g); p.arrow = Arrow; }),
		Machine<fastPad>("fastPad", "Fast Pad", 30, "Pushes what sits on it, far.", (g, p) => { p.pushForce = 6; p.model = ModelOf(g); p.arrow = Arrow; }),
		Machine<countPad>("countPad", "Count Pad", 40, "Pushes a set number of items.", (g, p) => { p.pushForce = 3; p.model = ModelOf(g); p.arrow = Arrow; (p.textm, p.textmd) = Texts(g); }),
		Machine<namePad>("namePad", "Name Pad", 40, "Pushes items by name.", (g, p) => { p.pushForce = 3; p.model = ModelOf(g); p.arrow = Arrow; (p.textm, p.textmd) = Texts(g); }),
		Machine<soundPad>("soundPad", "Sound Pad", 30, "Pushes with a note.", (g, p) => { p.pushForce = 3; p.model = ModelOf(g); p.arrow = Arrow; p.clip = new AudioClip("note"); (p.textm, p.textmd) = Texts(g); g.Add<AudioSource>(a => a.clip = p.clip); }),
		Machine<ledPad>("ledPad", "LED Pad", 20, "Lights up when an item passes.", (g, p) =>
		{
			// The assignment expression yields the array it assigned, so lightMat and the
			// renderer's sharedMaterials hold the same two materials.
			p.model = ModelOf(g); p.lightMat = p.model.renderer.sharedMaterials = new[] { new Material("ledBody"), new Material("led") }; p.whiteTex = Tex("white");
			p.colors = new[] { Color.white, new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 1, 0), new Color(0, 1, 1), new Color(0, 0, 1), new Color(1, 0, 1) };
		}),
		Machine<switchPad>("switchPad", "Switch Pad", 50, "Toggles the machines it watches.", (g, p) => Switch(g, p, 0)),
		Machine<switchPad>("onPad", "ON Pad", 50, "Turns on the machines it watches.", (g, p) => Switch(g, p, 1)),
		Machine<switchPad>("offPad", "OFF Pad", 50, "Turns off the machines it watches.", (g, p) => Switch(g, p, 2)),
		Machine<attractor>("attractor", "Attractor", 60, "Pulls items in.", (g, a) => { a.model = ModelOf(g); a.attractorField = Model(g.transform);
			// The attractor's 3-unit trigger sphere sits on a child on the built-in Ignore Raycast
			// layer, which default raycasts skip, so the mouse picks the machine's own box rather
			// than the wide field.
			g.Add<Rigidbody>(r => r.isKinematic = true); Obj("field", g.transform.position, g.transform).Add<SphereCollider>(c => { c.radius = 3; c.isTrigger = true; c.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast"); }); }),
		Machine<returner>("returner", "Returner", 80, "Carries items back.", (g, r) => { r.model = ModelOf(g); r.returnerPoint = ReturnerPoint; }),
		Machine<storage>("storage", "Storage", 0, "Drops stored items.", (g, s) => { s.model = ModelOf(g); s.itemTex = Tex("storageItem"); }, 2, 3),
		Machine<maker>("maker", "Maker", 100, "Makes items from recipes.", (g, m) =>
		{
			// ComeOut uses world axes, but the prefab is built at the origin, so the point lands
			// at (0, 0.5, 1) relative to the maker.
			m.pushForce = 3; m.model = ModelOf(g); m.comeOut = ComeOut(g); m.matTex = Textures("material", 4); m.makerWindowRect = new Rect(0, 0, 200, 90);
			m.caution = Model(g.transform); m.smoke = Particles("smoke"); m.nuke = Particles("nuke").gameObject; m.damageFire = Particles("damageFire").gameObject;
			m.deathParticle = Particles("deathParticle").gameObject; m.nukeLight = Obj("nukeLight", g.transform.position, g.transform).Add<Light>(); m.arrow = Arrow; m.makerSkin = Skin("makerSkin");
		}, 0, 0),
		Machine<makerEx>("makerEx", "Maker EX", 300, "Makes items from several recipes.", (g, m) =>
		{
			m.pushForce = 3; m.model = ModelOf(g); m.comeOut = ComeOut(g); m.matTex = Textures("material", 4); m.makerWindowRect = new Rect(0, 0, 200, 90);
			m.caution = Model(g.transform); m.smoke = Particles("smoke"); m.damageFire = Particles("damageFire").gameObject; m.deathParticle = Particles("deathParticle").gameObject;
			// Unlike the maker, this one is given a materialBall and no nuke or nukeLight here.
			m.arrow = Arrow; m.makerSkin = Skin("makerSkin"); m.materialBall = Plain("materialBall");
		}, 0, 0),
		Machine<rainCatcher>("rainCatcher", "Rain Catcher", 70, "Catches rain as water.", (g, r) => { r.model = ModelOf(g); r.water = Model(g.transform); }, 2, 3),
		Machine<freezer>("freezer", "Freezer", 90, "Freezes water into ice.", (g, f) => { f.air = Obj("air", g.transform.position, g.transform).Add<ParticleEmitter>(); g.Add<Rigidbody>(r => r.isKinematic = true); }),
	};

	/// <summary>
	/// Like Machines, a fresh array each read, with the same cached prefabs under "other " plus the
	/// game name.
	/// </summary>
	public static GameObject[] Others => new[]
	{
		Other<expandField>("expandField", "Expand Field", 1000, "Opens the next area of the field."),
		Other<moreElectricity>("moreElectricity", "More Electricity", 1500, "A bigger battery."),
		Other<removeMeteorite>("removeMeteorite", "Remove Meteorite", 500, "Takes a meteorite away."),
		Other<unlockField>("unlockField", "Unlock Field", 800, "Unlocks a new area."),
		Other<moreItemsInStore>("moreItemsInStore", "More Items in Store", 600, "The store stocks more.", o => o.morenews = Tex("moreNews")),
		Other<upgradeHouse>("upgradeHouse", "Upgrade House", 2000, "Rebuilds the house a little."),
	};

	/// <summary>
	/// This works only because Machine adds the machine component, with its model, before it calls
	/// the set callback.
	/// </summary>
	static GameObject ModelOf(GameObject g) => g.GetComponent<machine>().model;
	/// <summary>
	/// Each call makes two TextMesh children at the machine's position, the text and its shade,
	/// each with its own Font, returned as a pair for tuple assignment.
	/// </summary>
	static (TextMesh, TextMesh) Texts(GameObject g) =>
		(Obj("text", g.transform.position, g.transform).Add<TextMesh>(t => t.font = new Font()), Obj("textShade", g.transform.position, g.transform).Add<TextMesh>(t => t.font = new Font()));
	static void Switch(GameObject g, switchPad p, int mode)
	{
		// The beam is cached under one key, so all three switch pads share one beam prefab, and
		// likewise one watcher prefab.
		p.switchMode = mode; p.model = ModelOf(g); p.beam = Once("beam", () => { var b = new GameObject("beam"); Model(b.transform); return b; });
		p.watcher = Hazards.Prefab<watcher>("watcher");
	}
	static GameObject ReturnerPoint => Hazards.Prefab<returnerPoint>("returnerPoint", (g, r) =>
	{
		// The point sits one unit above the returner point's origin and carries the "carry" clip.
		r.point = Obj("point", g.transform.position + Vector3.up, g.transform).transform;
		r.point.gameObject.Add<Animation>(a => a.clip = new AnimationClip("carry"));
	});
	/// <summary>Where a maker's products come out: the next cell along its arrow, above the ground.</summary>
	static Transform ComeOut(GameObject g) => Obj("comeOut", g.transform.position + Vector3.forward + Vector3.up * 0.5f, g.transform).transform;

	/// <summary>A machine: on the machine layer, a trigger box that items enter and the mouse picks, a model to animate.
	/// Its height level shares a cell (0 takes it whole, pads 1, what hangs above them 2); height lifts it off the ground.</summary>
	static GameObject Machine<T>(string gameName, string niceName, int price, string description, Action<GameObject, T> set, int heightLevel = 1, float height = 0.2f) where T : MonoBehaviour => Once("machine " + gameName, () =>
	{
		var g = new GameObject(gameName) { layer = LayerMask.NameToLayer("machine") };
		// The 0.9-wide trigger is just under one unit, so neighbouring machines' boxes do not
		// touch.
		g.Box(new Vector3(0.9f, 0.4f, 0.9f), true);
		// Icons are looked up by the game name plus "Icon", e.g. "pushPadIcon".
		g.Add<machine>(m => { m.gameName = gameName; m.niceName = niceName; m.price = price; m.icon = Tex(gameName + "Icon"); m.description = description; m.model = Model(g.transform); m.audioToPlay = "";
			m.heightLevel = heightLevel; m.height = height; });
		set(g, g.Add<T>());
		return g;
	});

	/// <summary>A good from the store's Other tab: bought, it is instantiated at once and does its work.</summary>
	static GameObject Other<T>(string gameName, string niceName, int price, string description, Action<T> set = null) where T : MonoBehaviour => Once("other " + gameName, () =>
	{
		var g = new GameObject(gameName);
		// The other component carries the store data, and the typed script is added after it.
		g.Add<other>(o => { o.gameName = gameName; o.niceName = niceName; o.price = price; o.icon = Tex(gameName + "Icon"); o.description = description; });
		T script = g.Add<T>();
		set?.Invoke(script);
		return g;
	});
}
