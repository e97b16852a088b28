using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps the text of its exSpriteFont into lines no wider than width, breaking between words and
/// measuring each line with the font's boundingRect. Line breaks already in the text are kept.
/// </summary>
public class exSpriteFontAutoSize : MonoBehaviour
{
	public float width;
	public int linesCount;
	
	private string sourceText;
	private string wrappedText;
	private float wrappedWidth;
	
	/// <summary>
	/// Takes the width from the text the font shows now when none is set, so a caller can size the
	/// box with a sample text first (PanelBriefing does).
	/// </summary>
	public void initialize ()
	{
		if (width == 0)
		{
			exSpriteFont font = GetComponent<exSpriteFont>();
			font.ForceUpdateMesh(font.meshFilter.mesh);
			width = font.boundingRect.width;
		}
	}
	
	public void Update ()
	{
		exSpriteFont font = GetComponent<exSpriteFont>();
		
		// A text set from outside replaces the source; the text this component wrote itself only
		// needs wrapping again when the width changed.
		if (font.text != wrappedText)
			sourceText = font.text;
		else if (width == wrappedWidth)
			return;
		
		List<string> lines = new List<string>();
		string[] paragraphs = sourceText.Split('\n');
		for (int p = 0; p < paragraphs.Length; p++)
		{
			string line = string.Empty;
			string[] words = paragraphs[p].Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			for (int w = 0; w < words.Length; w++)
			{
				if (line == string.Empty)
				{
					line = words[w];
				}
				else if (measure(font, line + " " + words[w]) <= width)
				{
					line += " " + words[w];
				}
				else
				{
					lines.Add(line);
					line = words[w];
				}
			}
			lines.Add(line);
		}
		
		font.text = string.Join("\n", lines.ToArray());
		font.ForceUpdateMesh(font.meshFilter.mesh);
		
		wrappedText = font.text;
		wrappedWidth = width;
		linesCount = sourceText == string.Empty ? 0 : lines.Count;
	}
	
	float measure (exSpriteFont font, string line)
	{
		font.text = line;
		font.ForceUpdateMesh(font.meshFilter.mesh);
		return font.boundingRect.width;
	}
}
