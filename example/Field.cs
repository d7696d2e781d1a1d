// The start's field scene, "testScene": the HUD and windows, the camera rig, the sun and weather,
// the gates, the field's containers and goods. Eight areas 12 units apart along x (area i centred
// at x = 12 i), cells from z = -5 to 5, the gates behind them at z = 6.5.
using System.Linq;
using UnityEngine;
using static Catalogue;

public static partial class Scenes
{
	/// <summary>
	/// Gate i takes the name at index i and sits at x = 12 i, so the array's order fixes which gate
	/// stands behind which area: index 3, "tropicalBeach", lands at x = 36.
	/// </summary>
	static readonly string[] gateNames = { "grassLand", "sandField", "windyHill", "tropicalBeach", "urbanStreet", "snowMountain", "rustyValley", "skyCastle" };

	/// <summary>
	/// The objects are built first and the scripts that point at them afterwards, because each Add
	/// callback runs at once and reads the variables already made. Prefab getters such as
	/// FloatText, Explosion, Particles and the Hazards members are cached by key, so the repeated
	/// calls here share one prefab each.
	/// </summary>
	static void TestScene()
	{
		// Scripts wake and start in this order: the sun (whose Start sets the clock's pace before the
		// HUD begins the day), then the HUD (which the field's scripts read in their Awake).
		GameObject sunBall = Obj("sunBall", new Vector3(42, 0, 0));
		// The GUI object is made early, but its scripts are added only at the end, once the sun,
		// gates, ground, character, piggy bank and fences they are handed exist.
		GameObject gui = Obj("GUI", Vector3.zero);
		Obj("redirect", Vector3.zero).Add<systemRedirect>();
		// These are empty containers found by name; the sun's callback below looks up "hazards"
		// with GameObject.Find, so this line must run before the sunBall gets its sunLight.
		foreach (string n in new[] { "items", "machines", "others", "hazards", "newsInstances" }) Obj(n, Vector3.zero);
		// The ground is on "others", so the HUD's hover ray (machines and others) finds it where no machine is.
		GameObject ground = Obj("fieldCollider", new Vector3(42, -0.5f, 0));
		ground.layer = LayerMask.NameToLayer("others");
		// Centred at x = 42 and 97 wide, the box spans x from -6.5 to 90.5, covering area 0 (-6 to
		// 6) through area 7 (78 to 90). Its depth of 11 spans z from -5.5 to 5.5, around the
		// cells. It is not a trigger, so it is solid.
		ground.Box(new Vector3(97, 1, 11));
		ground.Add<fieldCollider>();
		Obj("storeData", Vector3.zero).Add<storeData>(d => d.unlockPercentage = new[] { 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f });
		// Each call makes an object with an AudioSource and a music script whose clips join the
		// object's name and a weather, e.g. "BGMsunny" or "ambientSoundthunder".
		Music("BGM"); Music("ambientSound");

		GameObject gates = Obj("gates", Vector3.zero);
		// ToArray forces the eight gate lambdas to run inside this callback, so every gate exists
		// and is parented under "gates" before az is set.
		gates.Add<gates>(g => g.az = Enumerable.Range(0, 8).Select(i =>
		{
			GameObject gate = Obj(gateNames[i], new Vector3(i * 12, 0.5f, 6.5f), gates.transform);
			// The 12 × 2 × 1 trigger at z = 6.5 spans z 6 to 7 and x from 12 i - 6 to 12 i + 6,
			// one whole area wide, just past the last cells.
			gate.Box(new Vector3(12, 2, 1), true);
			GameObject shutter = Obj("shutter", gate.transform.position, gate.transform);
			shutter.Add<Animation>();
			GameObject sign = Obj("sign", gate.transform.position + Vector3.up * 2, gate.transform);
			// FloatText and Particles("coins") come from the cache, so all eight gates point at
			// the same two prefabs; only the shutter and sign are per gate.
			gate.Add<gate>(t => { t.floatText = FloatText; t.shutter = shutter; t.coins = Particles("coins"); t.sign = sign.Add<TextMesh>(); });
			return gate;
		}).ToArray());

		GameObject rain = Obj("rain", new Vector3(0, 8, 0));
		// Obj sets the parent before the world position, so the bloom sits at (0, 20, 30) in world
		// space, not offset by the sun at x = 42.
		GameObject sky = Obj("sky", new Vector3(0, 0, 30)), bloom = Obj("sunBloom", new Vector3(0, 20, 30), sunBall.transform);
		sky.Add<MeshRenderer>(); bloom.Add<MeshRenderer>();
		sunBall.Add<sunLight>(l =>
		{
			l.howManySeconds = 600; l.oneday = 24; l.daytime = 18; l.sunMax = 1; l.sun = sunBall.Add<Light>();
			l.skyModel = sky; l.sunBloom = bloom; l.rain = rain.Add<ParticleEmitter>();
			l.skyColors = new[] { new Color(1, 0.9f, 0.8f), Color.white, new Color(1, 0.7f, 0.5f), new Color(0.6f, 0.4f, 0.5f), new Color(0.2f, 0.3f, 0.5f) };
			l.rainCloud = Hazards.RainCloud; l.meteorite = Hazards.Meteorite; l.gale = Hazards.Gale; l.sandVortex = Hazards.SandVortex;
			l.thunder = Hazards.Thunder; l.thunderLight = Hazards.ThunderLight; l.sunLeaf = Hazards.SunLeaf; l.coconut = Hazards.Coconut;
			l.bin = Hazards.Bin; l.nail = Hazards.Nail; l.butterfly = Hazards.Butterfly; l.insect = Hazards.Insect;
			// The ground passed here is the same solid box the HUD gets through its collider.
			l.hazards = GameObject.Find("hazards").transform; l.fieldCollider = ground;
		});

		GameObject pivot = Obj("cameraPivot", new Vector3(0, 0, 0));
		GameObject cam = MainCamera(new Vector3(0, 8, -7), new Vector3(51, 0, 0));
		// Reparenting keeps the world position, so the camera stays 8 up and 7 back from the pivot
		// at the origin, pitched 51 degrees down.
		cam.transform.parent = pivot.transform;
		GameObject back = Obj("fieldBack", new Vector3(0, -1, 20));
		back.Add<MeshRenderer>();
		cam.Add<cameraController>(c =>
		{
			c.speed = 100; c.pivot = pivot.transform; c.angleLimit = new[] { 20, -20 }; c.skyBoard = sky.transform; c.rain = rain.transform;
			// Textures builds names from the prefix and index, so fieldTexture holds fieldTexture0
			// to fieldTexture8, nine entries.
			c.centerCursor = Tex("centerCursor"); c.fieldTexture = Textures("fieldTexture", 9); c.fieldBack = back;
		});
		Obj("clouds", new Vector3(0, 12, 15)).Add<clouds>(c => { c.cloud = Hazards.Cloud; c.spawnRate = 5; c.cloudSpeed = 0.5f; });

		// The character stands near the home camera, so its full-text box (400 px, 100 px above the bubble) stays on screen.
		GameObject character = Obj("character", new Vector3(-11, 0, 0));
		// Model is called twice, so the body and the face are separate children; faces holds face0
		// to face5.
		character.Add<character>(c => { c.model = Model(character.transform); c.msgSkin = Skin("msgSkin"); c.faces = Textures("face", 6); c.faceModel = Model(character.transform);
			// Model always adds a MeshRenderer, so renderer is present here; the face model gets
			// two materials, the body model none.
			c.faceModel.renderer.sharedMaterials = new[] { new Material("body"), new Material("face") };
		});
		character.Box(new Vector3(1, 2, 1));
		character.Add<magnify>(m => { m.radius = 60; m.shrinkTo = 0.8f; m.adjustment = Vector3.up; });
		GameObject piggy = Obj("piggyBank", new Vector3(-9, 0, -2));
		piggy.Box(new Vector3(1, 1, 1));
		piggy.Add<piggyBank>(b =>
		{
			b.model = Model(piggy.transform); b.menuSkin = Skin("menuSkin"); b.piggyPoint = Obj("piggyPoint", piggy.transform.position, piggy.transform).transform;
			// All six house objects start at the same point, (-10, 0, 4), under the piggy bank.
			b.houseObject = Enumerable.Range(0, 6).Select(i => Obj("house" + i, new Vector3(-10, 0, 4), piggy.transform)).ToArray();
			// FinalMeteo is built here, inactive, at x = 84, the centre of area 7 (12 × 7).
			b.explosion = Explosion; b.finalMeteo = FinalMeteo(); b.windowRect = new Rect(0, 0, 300, 200);
		});
		GameObject battery = Obj("bigBattery", new Vector3(-9, 0, 0));
		battery.Box(new Vector3(1, 2, 1));
		battery.Add<bigBattery>(b =>
		{
			b.spark = Particles("spark"); b.ring = Model(battery.transform); b.explosion = Explosion; b.model = Model(battery.transform);
			// The extra batteries sit 1, 2 and 3 units behind the big battery, at z = -1, -2 and
			// -3.
			b.extraBattries = Enumerable.Range(0, 3).Select(i => Obj("extraBattery" + i, battery.transform.position + Vector3.back * (i + 1), battery.transform)).ToArray();
		});
		GameObject sign = Obj("woodenSign", new Vector3(-8, 0, 4));
		sign.Add<woodenSign>(w => { w.model = Model(sign.transform); w.message = new[] { "Welcome home.", "Push the goods to the gates to sell them." }; });
		GameObject thanks = Obj("thankYouMessage", new Vector3(-10, 0, -4));
		thanks.Add<thankYouMessage>(t => t.model = Model(thanks.transform));
		// Foliage is laid out once, as the editor did when the scene was made.
		Obj("foliage", Vector3.zero).Add<folidge>(f => { f.foliageObject = Enumerable.Range(0, 8).Select(i => Plain("foliage" + i)).ToArray(); f.maxPerField = 6; }).setUpFoliage();
		Transform[] fences = { Obj("leftFence", new Vector3(-6.7f, 0, 0)).transform, Obj("rightFence", new Vector3(5.7f, 0, 0)).transform };

		gui.Add<fieldGUI>(f =>
		{
			f.menuSkin = Skin("menuSkin"); f.machineIcon = Tex("machineIcon"); f.itemIcon = Tex("itemIcon"); f.recipeIcon = Tex("recipeIcon");
			f.blackOut = Tex("blackOut"); f.lightBulbTex = Textures("lightBulb", 3); f.stuckedShade = Tex("stuckedShade");
			// Only the last of the three GUI particle prefabs is centred; since each name is a
			// separate cache key, the center flag is fixed the first time a name is built.
			f.attentionParticle = GUIParticles("attentionParticle"); f.chargeParticle = GUIParticles("chargeParticle"); f.GUIParticle = GUIParticles("GUIParticle", true);
			f.damageSmoke = Particles("damageSmoke"); f.explosion = Explosion; f.fireFly = Particles("fireFly");
			f.pc = Plain("placeCursor"); f.sun = sunBall; f.gates = gates; f.fieldCollider = ground.collider;
			f.whiteTex = Tex("white"); f.timeTex = Tex("time"); f.mouseTex = Textures("mouse", 4); f.messageTexture = Textures("message", 30);
			f.character = character; f.timeChangeBar = Tex("timeChangeBar"); f.fences = fences; f.piggyBank = piggy; f.closeButtonTex = Tex("closeButton");
		});
		gui.Add<GUIPanel>(p =>
		{
			p.sunTex = Tex("sun"); p.moonTex = Tex("moon"); p.timeTex = Tex("time"); p.clockPivot = Obj("clockPivot", Vector3.zero, gui.transform).transform;
			p.electricityTex = Tex("electricity"); p.newsTex = Tex("news"); p.storeTex = Tex("store"); p.storageTex = Tex("storage"); p.pauseTex = Tex("pause");
			p.sunnyTex = Tex("sunny"); p.rainyTex = Tex("rainy"); p.thunderTex = Tex("thunder"); p.fieldIcons = Textures("fieldIcon", 9); p.attentionIcon = Tex("attention");
			p.veryFastTex = Tex("x4"); p.fastTex = Tex("x2"); p.normalTex = Tex("x1"); p.middleArcTex = Tex("middleArc"); p.barTex = Tex("bar"); p.sunRadius = 40;
		});
		gui.Add<storeGUI>(a =>
		{
			// Three 150-wide buttons take 450 of the 480-wide group, leaving 30 for gaps.
			a.storeButtonColumn = 3; a.storeButtonRow = 4; a.storeRowHeight = 60; a.storeButtonWidth = 150; a.storeButtonHeight = 55; a.storeButtonGroupWidth = 480;
			a.storeTabBack = Tex("storeTabBack"); a.storeTabOn = Tex("storeTabOn"); a.recipeTex = Tex("recipeTab"); a.itemTex = Tex("itemTab");
			a.machineTex = Tex("machineTab"); a.otherTex = Tex("otherTab"); a.storeTitle = Tex("storeTitle");
		});
		gui.Add<storageGUI>(a => { a.tabOff = Tex("tabOff"); a.recipeTex = Tex("recipeTab"); a.itemTex = Tex("itemTab"); a.machineTex = Tex("machineTab"); a.storageTitle = Tex("storageTitle"); });
		gui.Add<pauseGUI>(p => { p.blackOut = Tex("blackOut"); p.emptyBox = Tex("emptyBox"); p.checkedBox = Tex("checkedBox"); p.itemIndexRect = new Rect(0, 0, 300, 300); });
		gui.Add<fullNews>(n =>
		{
			n.newsPaper = Tex("newsPaper"); n.newsPaperC = Tex("newsPaperC"); n.upShadow = Tex("upShadow"); n.skyBlueFill = Tex("skyBlue"); n.moneyTex = Tex("money");
			n.completedTex = Tex("completed"); n.lightBlue = Tex("lightBlue"); n.blue = Tex("blue"); n.darkBlue = Tex("darkBlue"); n.newsTitle = Tex("newsTitle");
			n.goLeft = Tex("goLeft"); n.goRight = Tex("goRight");
		});
		gui.Add<endOfDay>();
		gui.Add<graph>(g => { g.lineTex = Tex("line"); g.lineSpace = 20; g.lineNum = 10; g.bonusTex = Tex("bonus"); g.graphRatio = 1; });
		gui.Add<help>(h => h.helpTex = Textures("help", 20));
		// The cast holds because Tex creates a Texture2D for every name it has not seen.
		gui.Add<mouseCursor>(m => m.cursorTex = (Texture2D)Tex("cursor"));
	}

	/// <summary>The meteor that lands at the End of the Planet once the house is the biggest: hidden until then.</summary>
	static GameObject FinalMeteo()
	{
		GameObject g = Obj("finalMeteo", new Vector3(84, 0, 0));
		Model(g.transform);
		// The meteor is made inactive, so it shows only once a script activates it.
		g.active = false;
		return g;
	}

	static void Music(string name)
	{
		GameObject g = Obj(name, Vector3.zero);
		g.Add<AudioSource>();
		// m.ASName is set first because the clip names are built from it in the same callback.
		g.Add<music>(m => { m.ASName = new[] { "sunny", "rainy", "thunder" }; m.AS = m.ASName.Select(n => new AudioClip(name + n)).ToArray(); });
	}
}
