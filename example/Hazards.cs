// The start's hazard and effect prefabs: weather, pests and obstacles that the sun spawns, and the
// small effects (float text, particles, explosions) that the scripts instantiate.
using System;
using UnityEngine;
using static Catalogue;
using static Scenes;

public static class Hazards
{
	/// <summary>A prefab with a script of type T, a model child and the values set.</summary>
	public static GameObject Prefab<T>(string name, Action<GameObject, T> set = null, string layer = null) where T : MonoBehaviour => Once("hazard " + name, () =>
	{
		var g = new GameObject(name);
		if (layer != null) g.layer = LayerMask.NameToLayer(layer);
		T script = g.Add<T>();
		set?.Invoke(g, script);
		return g;
	});

	/// <summary>An unmovable thing that takes a cell, as placed machines do.</summary>
	static void Obstacle(GameObject g, string gameName)
	{
		g.layer = LayerMask.NameToLayer("machine");
		g.Box(new Vector3(1, 1, 1), true);
		g.Add<machine>(m => { m.gameName = gameName; m.niceName = gameName; m.unmovable = true; m.model = Model(g.transform); m.audioToPlay = ""; m.fakeMachineMode = true; });
	}
	static Rigidbody Body(GameObject g) { g.Add<ConstantForce>(); return g.Add<Rigidbody>(); }

	public static GameObject RainCloud => Prefab<rainCloud>("rainCloud", (g, r) =>
	{
		Obstacle(g, "rainCloud");
		g.GetComponent<machine>().heightLevel = 2;
		r.model = g.GetComponent<machine>().model; r.textm = Obj("count", g.transform.position, g.transform).Add<TextMesh>(t => t.font = new Font());
		r.textmd = Obj("countShade", g.transform.position, g.transform).Add<TextMesh>(t => t.font = new Font()); r.deathParticle = Particles("deathParticle");
	});
	/// <summary>Falls by its own script through what it destroys; the child machine is the plot it claims once landed.</summary>
	public static GameObject Meteorite => Prefab<meteorite>("meteorite", (g, m) =>
	{
		g.tag = "meteorite"; g.Add<Rigidbody>(r => r.isKinematic = true); g.Box(new Vector3(1, 1, 1), true);
		m.explosion = Explosion; m.smoke = Particles("smoke"); m.model = Model(g.transform); m.shadow = Model(g.transform);
		GameObject plot = Obj("plot", g.transform.position, g.transform);
		plot.Add<machine>(p => { p.gameName = "meteorite"; p.niceName = "Meteorite"; p.unmovable = true; p.fakeMachineMode = true; p.model = Model(plot.transform); p.audioToPlay = ""; });
	});
	public static GameObject Gale => Prefab<gale>("gale", (g, x) =>
	{
		g.Box(new Vector3(2, 6, 2), true); g.Add<Rigidbody>(r => r.isKinematic = true);
		x.deathParticle = Particles("deathParticle").gameObject; x.birthParticle = Particles("birthParticle").gameObject; x.model = Model(g.transform).transform;
		x.deathDistance = 100; x.windParticle = Model(g.transform).transform; x.shadow = Model(g.transform).transform;
	});
	public static GameObject SandVortex => Prefab<sandVortex>("sandVortex", (g, v) =>
	{
		g.Box(new Vector3(2, 1, 2), true);
		v.life = 30; v.model = Model(g.transform); v.bottom = Model(g.transform); v.top = Model(g.transform).transform;
	});
	public static GameObject Thunder => Prefab<thunder>("thunder", (g, t) =>
	{
		t.leader = Obj("leader", g.transform.position, g.transform).Add<ParticleEmitter>(); t.death = Obj("death", g.transform.position, g.transform).Add<ParticleEmitter>();
		t.model = Model(g.transform); t.flash = Obj("flash", g.transform.position, g.transform).Add<Light>();
	});
	public static GameObject ThunderLight => Prefab<thunderLight>("thunderLight", (g, t) => { g.Add<Light>(); t.life = 0.5f; });
	public static GameObject SunLeaf => Prefab<sunLeaf>("sunLeaf", (g, l) =>
	{
		Body(g).drag = 3; g.Box(new Vector3(0.5f, 0.1f, 0.5f), true);
		l.force = 5; l.torque = 1; l.shadow = Model(g.transform).transform; l.deathParticle = Particles("deathParticle").gameObject;
	});
	public static GameObject Coconut => Prefab<coconut>("coconut", (g, c) => { Obstacle(g, "coconut"); g.collider.isTrigger = false; c.deathParticle = Particles("deathParticle").gameObject; });
	public static GameObject Bin => Prefab<bin>("bin", (g, b) => { Obstacle(g, "bin"); b.model = g.GetComponent<machine>().model; });
	/// <summary>A long nail: its box reaches the items above the ground until the third hit drives it in.</summary>
	public static GameObject Nail => Prefab<nail>("nail", (g, n) => { Obstacle(g, "nail"); ((BoxCollider)g.collider).size = new Vector3(1, 3, 1); n.deathParticle = Particles("deathParticle").gameObject; });
	public static GameObject Butterfly => Prefab<butterfly>("butterfly", (g, b) => b.model = Model(g.transform));
	public static GameObject Insect => Prefab<insect>("insect", (g, i) =>
	{
		g.Box(new Vector3(0.5f, 0.5f, 0.5f), true);
		i.model = Model(g.transform); i.rendered = Model(g.transform); i.fakeMachine = FakeMachine;
	});
	/// <summary>What an insect leaves on the cell it heads for, so nothing else takes it.</summary>
	static GameObject FakeMachine => Once("fakeMachine", () =>
	{
		var g = new GameObject("fakeMachine");
		g.Add<machine>(m => { m.gameName = "fakeMachine"; m.fakeMachineMode = true; m.unmovable = true; m.model = Model(g.transform); m.audioToPlay = ""; });
		return g;
	});
	public static GameObject Cloud => Prefab<flatCloud>("cloud", (g, c) => { c.speed = 0.5f; g.Add<MeshRenderer>(); });
}
