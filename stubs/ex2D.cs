// Stand-in for the ex2D sprite renderer (exAtlas, exSprite, exSpriteFont, exClipping, exViewportPosition): plain data, art is blank.
using System.Collections.Generic;
using UnityEngine;

// An atlas is the list of its sprite names.
public class exAtlas : UnityEngine.Object
{
	public List<string> names;
	public Texture2D texture = new Texture2D();

	public exAtlas(params string[] names)
	{
		this.names = new List<string>(names);
	}

	public int GetIndexByName(string name)
	{
		return names.IndexOf(name);
	}
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public Color color = Color.white;
	public MeshFilter meshFilter;

	// Host side: the atlas name at index, "" if none.
	public string spriteName
	{
		get { return atlas != null && index >= 0 && index < atlas.names.Count ? atlas.names[index] : ""; }
	}

	public void SetSprite(exAtlas atlas, int index, bool isMovieClip = false)
	{
		this.atlas = atlas;
		this.index = index;
	}

	public void UpdateMesh(Mesh m)
	{
	}

	internal override void added()
	{
		meshFilter = exRequire.add(this);
	}
}

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public MeshFilter meshFilter;

	// Width = characters of the longest line × 10; height = lines × 20.
	public Rect boundingRect
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Rect(0, 0, longest * 10, lines.Length * 20);
		}
	}

	public void ForceUpdateMesh(Mesh m)
	{
	}

	internal override void added()
	{
		meshFilter = exRequire.add(this);
	}
}

public class exClipping : MonoBehaviour
{
	public void AddClipMaterial(Texture2D texture, Material material)
	{
	}
}

public class exViewportPosition : MonoBehaviour
{
}

// Sprites and fonts bring their Renderer and MeshFilter, as Unity's RequireComponent does.
static class exRequire
{
	internal static MeshFilter add(Component c)
	{
		if (c.GetComponent<Renderer>() == null) c.gameObject.AddComponent<Renderer>();
		MeshFilter mf = c.GetComponent<MeshFilter>();
		return mf != null ? mf : c.gameObject.AddComponent<MeshFilter>();
	}
}
