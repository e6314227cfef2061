using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh run of the game: an empty scene, nothing saved, PlayerPref at its defaults.
/// Scenes are built in code; Build wires a script's unset scene references as a scene would.
/// </summary>
public abstract class GameTest
{
	protected GP_manager gp;
	protected FPSPlayer player;
	protected WeaponBehavior[] guns;

	static readonly FieldInfo[] prefFields = typeof(PlayerPref).GetFields(BindingFlags.Public | BindingFlags.Static);
	static readonly object[] prefDefaults = Array.ConvertAll(prefFields, f => f.GetValue(null));

	protected GameTest()
	{
		EngineLoop.Reset();
		for (int i = 0; i < prefFields.Length; i++)
			prefFields[i].SetValue(null, prefDefaults[i]);
		UnityEngine.Random.InitState(1);
	}

	/// <summary>An object with the scripts, their references wired, then activated (Awake runs).</summary>
	protected static GameObject Build(string name, params Type[] scripts)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in scripts)
			Wire(Add(go, t), go);
		go.SetActive(true);
		return go;
	}

	protected static Component Add(GameObject go, Type t)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
	}

	/// <summary>A child object; with a component type, one carrying it.</summary>
	protected static GameObject Child(GameObject parent, string name, Type component = null)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		if (component != null)
			Add(go, component);
		return go;
	}

	/// <summary>
	/// Unset engine parts and panels get a child object of the field's name (objects and panels
	/// start hidden); [Serializable] groups are made and wired in turn.
	/// </summary>
	protected static void Wire(object target, GameObject owner)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (f.GetValue(target) != null)
				continue;
			if (t == typeof(GameObject))
				f.SetValue(target, Hidden(Child(owner, f.Name)));
			else if (t == typeof(GAui))
				f.SetValue(target, Add(Hidden(Child(owner, f.Name)), t));
			else if (t == typeof(Transform))
				f.SetValue(target, Child(owner, f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly)
				f.SetValue(target, Add(Child(owner, f.Name), t));
			else if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && t != typeof(string))
			{
				object group = Activator.CreateInstance(t);
				Wire(group, owner);
				f.SetValue(target, group);
			}
		}
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A mission scene: the main camera with CameraControl, "FPS Player", eight weapon slots, the
	/// SDK and popup managers, and "GP_Manager" with the HUD scripts. Start runs on the first Step.
	/// </summary>
	protected GameObject Mission(params Type[] more)
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		var control = cam.AddComponent<CameraControl>();
		control.playerObj = new GameObject("FPS Player");
		player = control.playerObj.AddComponent<FPSPlayer>();
		player.WeaponEffectsComponent = control.playerObj.AddComponent<WeaponEffects>();
		control.weaponObj = new GameObject("FPS Weapons");
		var weapons = control.weaponObj.AddComponent<PlayerWeapons>();
		weapons.weaponOrder = new GameObject[8];
		guns = new WeaponBehavior[8];
		for (int i = 0; i < 8; i++)
		{
			weapons.weaponOrder[i] = Child(control.weaponObj, "gun" + i, typeof(WeaponBehavior));
			guns[i] = weapons.weaponOrder[i].GetComponent<WeaponBehavior>();
		}
		Build("ADManager", typeof(ADManager));
		Build("DXUIManager", typeof(DXUIManager)).GetComponent<DXUIManager>().gxhdSprite = new Sprite[17];
		Build("LibaoManager", typeof(LibaoManager));
		var types = new Type[] { typeof(GP_manager), typeof(ExtraItemADs), typeof(GP_animation), typeof(UnityAdsExample) };
		GameObject hud = Build("GP_Manager", Concat(types, more));
		gp = hud.GetComponent<GP_manager>();
		gp.hints = new[] { "hint" };
		foreach (string bar in new[] { "bar_simple", "bar_glow" })
			Child(gp.GPMain.powerbar, bar, typeof(Image));
		gp.GPMain.crossHair1.AddComponent<Image>();
		gp.GPMain.crossCentre.AddComponent<Image>();
		hud.GetComponent<ExtraItemADs>().player = player;
		return hud;
	}

	static Type[] Concat(Type[] a, Type[] b)
	{
		var all = new Type[a.Length + b.Length];
		a.CopyTo(all, 0);
		b.CopyTo(all, a.Length);
		return all;
	}
}
