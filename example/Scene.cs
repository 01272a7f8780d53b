using System;
using UnityEngine;

// What Unity's scene files would hold: objects made in code, with their components and inspector values.
public static class Scene
{
	// An object under the parent (or at the root) with the components given, in order.
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		foreach (Type t in components)
			if (go.GetComponent(t) == null) go.AddComponent(t);
		return go;
	}

	public static T Make<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	// A button that calls the method on the script when tapped.
	public static UIButton Button(string name, Transform parent, MonoBehaviour script, string method, string text = null)
	{
		UIButton button = Make<UIButton>(name, parent);
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		if (text != null) button.Text = text;
		return button;
	}

	public static SpriteText Text(string name, Transform parent, string text = "")
	{
		SpriteText label = Make<SpriteText>(name, parent);
		label.Text = text;
		return label;
	}

	// Three stars, each a lit and an empty one.
	public static Stars Stars(string prefix, Transform parent)
	{
		Stars stars = Make<Stars>(prefix + "_stars", parent);
		for (int i = 1; i <= 3; i++)
		{
			StarGroup star = Make<StarGroup>(prefix + "_star" + i, stars.transform);
			star.on = Text(star.name, star.transform, "★").gameObject;
			star.off = Text(star.name, star.transform, "☆").gameObject;
		}
		return stars;
	}

	// The sprites under the root (not the texts, which keep their font) draw from the atlas material.
	public static void Atlas(Transform root, Material atlas)
	{
		foreach (MeshRenderer sprite in root.GetComponentsInChildren<MeshRenderer>())
			if (sprite.GetComponent<SpriteText>() == null) sprite.sharedMaterial = atlas;
	}

	public static AudioClip Clip(string name) { return new AudioClip(name); }

	public static Vector3 At(float x, float y, float z) { return new Vector3(x, y, z); }
}
