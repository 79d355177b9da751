using UnityEngine;

/// <summary>
/// Helpers that put the scenes' objects together: what a scene file would hold.
/// </summary>
public static class Build
{
	/// <summary>A new root object.</summary>
	public static GameObject Root(string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The object at path under parent (a new one unless it is there), with the given components.
	/// The objects along the path that the scene does not otherwise hold are blank placeholders.
	/// </summary>
	public static GameObject Node(Transform parent, string path, params System.Type[] components)
	{
		int slash = path.LastIndexOf('/');
		if (slash >= 0)
		{
			parent = parent.FindChild(path.Substring(0, slash));
			path = path.Substring(slash + 1);
		}
		GameObject go = null;
		foreach (Transform child in parent)
			if (child.name == path) go = child.gameObject;
		if (go == null)
		{
			go = new GameObject(path);
			go.transform.SetParent(parent, false);
		}
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	public static T Node<T>(Transform parent, string path) where T : Component
	{
		return Node(parent, path, typeof(T)).GetComponent<T>();
	}

	/// <summary>A button with its sprite, sending message to target when pressed.</summary>
	public static tk2dButton Button(Transform parent, string path, GameObject target, string message)
	{
		return Button<tk2dSprite>(parent, path, target, message);
	}

	/// <summary>A button on a sprite of the given kind.</summary>
	public static tk2dButton Button<TSprite>(Transform parent, string path, GameObject target, string message) where TSprite : tk2dBaseSprite
	{
		GameObject go = Node(parent, path, typeof(TSprite), typeof(tk2dButton));
		tk2dButton button = go.GetComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message ?? "";
		return button;
	}

	public static tk2dTextMesh Text(Transform parent, string path)
	{
		return Node<tk2dTextMesh>(parent, path);
	}

	public static tk2dSprite Sprite(Transform parent, string path)
	{
		return Node<tk2dSprite>(parent, path);
	}

	/// <summary>A legacy particle system: the emitter and its renderer.</summary>
	public static ParticleEmitter Emitter(Transform parent, string path)
	{
		return Node(parent, path, typeof(ParticleEmitter), typeof(MeshRenderer)).GetComponent<ParticleEmitter>();
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
