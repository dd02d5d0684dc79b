/*
 * Creates scene objects and their components one call at a time. Go makes and places an object,
 * and Add attaches a component and runs an optional setter on it. The other helpers combine these
 * two into colliders, renderers, UI texts and images, audio sources and numbered groups. Sprites,
 * animation clips and audio clips are made new from a name on every call, so two calls with the
 * same name give two separate objects. Prefab passes a finished object to Host.AddAsset under a
 * path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Small helpers that build GameObjects as the Unity editor would hold them in a scene or a prefab.
public static class Build
{
	/// <summary>
	/// Layer numbers used in collision masks and by IgnoreLayerCollision; as a mask bit,
	/// GroundLayer gives 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int GroundLayer = 8, RoyLayer = 9, MoveLayer = 12, AvoidableLayer = 13;

	/// <summary>
	/// The position is local to the parent and z is always 0. A null tag keeps the default tag, and
	/// the object is switched off only after its parent, position and tag are set.
	/// </summary>
	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		if (!active)
			go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The setter runs right after AddComponent and before the component is returned, so a
	/// component's fields can be set inside the same call that creates it.
	/// </summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T component = go.AddComponent<T>();
		set?.Invoke(component);
		return component;
	}

	/// <summary>
	/// Returns the same behaviour after switching it off, so it can wrap an Add call and still be
	/// stored.
	/// </summary>
	public static T Disabled<T>(T behaviour) where T : Behaviour
	{
		behaviour.enabled = false;
		return behaviour;
	}

	// a box whose bottom edge stands at the object's position
	public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = true)
	{
		// With height 4 the offset is (0, 2), so the box spans y 0 to 4 above the object's origin.
		return Add<BoxCollider2D>(go, b => { b.size = new Vector2(width, height); b.offset = new Vector2(0, height / 2); b.isTrigger = trigger; });
	}

	public static GameObject Piece(GameObject parent, string name, float x, float y, float width, float height, bool trigger = true, string tag = null)
	{
		GameObject go = Go(name, parent, x, y, tag);
		Box(go, width, height, trigger);
		return go;
	}

	public static Sprite Sprite(string name)
	{
		// Each call makes a new, empty sprite that carries only the name.
		return new Sprite { name = name };
	}

	public static SpriteRenderer Renderer(GameObject go, string sprite, string sortingLayer = "Default")
	{
		return Add<SpriteRenderer>(go, r => { r.sprite = Sprite(sprite); r.sortingLayerName = sortingLayer; });
	}

	public static Text Label(GameObject parent, string name, string text = "")
	{
		return Add<Text>(Go(name, parent), t => t.text = text);
	}

	public static Image Picture(GameObject parent, string name)
	{
		return Add<Image>(Go(name, parent), i => i.sprite = Sprite(name));
	}

	public static Text[] Labels(GameObject parent, string name, int count)
	{
		Text[] texts = new Text[count];
		// Names are numbered from 0, so Labels(p, "mission", 3) makes mission0, mission1 and
		// mission2.
		for (int i = 0; i < count; i++)
			texts[i] = Label(parent, name + i);
		return texts;
	}

	public static Image[] Pictures(GameObject parent, string name, int count)
	{
		Image[] images = new Image[count];
		for (int i = 0; i < count; i++)
			images[i] = Picture(parent, name + i);
		return images;
	}

	public static GameObject[] Children(GameObject parent, string name, int count, bool active = true)
	{
		GameObject[] children = new GameObject[count];
		for (int i = 0; i < count; i++)
			children[i] = Go(name + i, parent, active: active);
		return children;
	}

	public static AudioSource Sound(GameObject parent, string name, float seconds = 8)
	{
		// The clip is a mono clip at 44100 samples per second. The default of 8 seconds gives
		// 352800 samples, and the int cast truncates any fractional sample count.
		return Add<AudioSource>(Go(name, parent), s => s.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false));
	}

	// an object that groups a few sounds, one of which is picked at random
	public static GameObject Sounds(GameObject parent, string name, int count = 2)
	{
		GameObject group = Go(name, parent);
		// Members are numbered from 1 with a dash, so Sounds(p, "jump") makes jump-1 and jump-2.
		for (int i = 0; i < count; i++)
			Sound(group, name + "-" + (i + 1));
		return group;
	}

	public static AnimationClip Clip(string name, float length)
	{
		return new AnimationClip { name = name, length = length };
	}

	// an object with an animator, as the menus are
	public static Animator Animated(GameObject parent, string name, bool active = true)
	{
		return Add<Animator>(Go(name, parent, active: active));
	}

	// a prefab: an asset under its Resources path, that runs nothing until instantiated
	public static GameObject Prefab(string path, GameObject go)
	{
		Host.AddAsset(path, go);
		return go;
	}

	public static List<RewardsKeeper.TreasureEntry> Treasures(params equipPart[] items)
	{
		List<RewardsKeeper.TreasureEntry> list = new List<RewardsKeeper.TreasureEntry>();
		// Gives one entry per item, in argument order; with no items the list is empty.
		foreach (equipPart item in items)
			list.Add(new RewardsKeeper.TreasureEntry { equipItem = item });
		return list;
	}
}
