// Stand-in for 2D Toolkit (the project's edited copy): sprite collections and sprites. No art ships,
// so a collection answers a name it has not seen with a new blank definition of that name; sprites
// keep their values and draw nothing.
using System.Collections;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : Object
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	/// <summary>The one collection of the stand-in: every sprite shares it.</summary>
	public static readonly tk2dSpriteCollectionData blank = new tk2dSpriteCollectionData { name = "Blank" };

	public bool TryGetSpriteIdByName(string spriteName, out int id)
	{
		for (id = 0; id < spriteDefinitions.Length; id++)
			if (spriteDefinitions[id].name == spriteName) return true;
		id = -1;
		return false;
	}

	public int GetSpriteIdByName(string spriteName)
	{
		int id;
		if (TryGetSpriteIdByName(spriteName, out id)) return id;
		System.Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
		spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = spriteName };
		return spriteDefinitions.Length - 1;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : tk2dGuiElement
{
	public tk2dSpriteCollectionData collection = tk2dSpriteCollectionData.blank;
	public BoxCollider boxCollider;
	public Vector3 scale = Vector3.one;
	int m_SpriteId;
	Color m_Color = Color.white;

	public int spriteId
	{
		get { return m_SpriteId; }
		set { m_SpriteId = value; }
	}

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	/// <summary>The drawn size: blank art has none, so a plain sprite is as large as its scale says.</summary>
	public virtual Vector2 size { get { return new Vector2(scale.x, scale.y); } }

	/// <summary>The name of the sprite shown, read back from the collection.</summary>
	public string spriteName { get { return collection.spriteDefinitions.Length > m_SpriteId && m_SpriteId >= 0 ? collection.spriteDefinitions[m_SpriteId].name : ""; } }

	public int GetSpriteIdByName(string spriteName) { return collection.GetSpriteIdByName(spriteName); }
	public bool TryGetSpriteIdByName(string spriteName, out int id) { return collection.TryGetSpriteIdByName(spriteName, out id); }

	public void Build() { }

	/// <summary>Tweens the colour from the current one to (r, g, b, a) over duration seconds.</summary>
	public void PlayColourAnimation(float r, float g, float b, float a, float duration)
	{
		if (!gameObject.activeInHierarchy || duration <= 0)
		{
			color = new Color(r, g, b, a);
			return;
		}
		StartCoroutine(coColour(color, new Color(r, g, b, a), duration));
	}

	IEnumerator coColour(Color from, Color to, float duration)
	{
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			color = Color.Lerp(from, to, tk2dEasing.Ease(0, 1, t / duration));
			yield return null;
		}
		color = to;
	}

	public override bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection) { return collection == spriteCollection; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
	public float borderLeft, borderRight, borderTop, borderBottom;

	public override Vector2 size { get { return new Vector2(dimensions.x * scale.x, dimensions.y * scale.y); } }
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : tk2dGuiElement
{
	public string text = "";
	public Color color = Color.white;
	public TextAnchor anchor = TextAnchor.LowerLeft;
	public float lineSpacing;
	public float spacing;
	public int maxChars = 16;
	public float _maxLineWidth;

	/// <summary>The text as last committed, which is what shows.</summary>
	public string shownText { get; private set; } = "";

	/// <summary>Shows the text; a change of what shows is logged, as the screen's only output.</summary>
	public void Commit()
	{
		if (shownText == text) return;
		shownText = text;
		string path = name;
		for (Transform t = transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		Engine.Log("Text " + path + ": \"" + text + "\"");
	}
}
