// Stand-in for the EZ GUI plug-in's SpriteText and SpriteFont, written from the game's calls.
using UnityEngine;

/// <summary>
/// A line of text drawn by its MeshRenderer; the host prints Text while the renderer is enabled.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string Text = string.Empty;
	public Color Color = Color.white;
	public SpriteFont font;

	public void SetFont(SpriteFont newFont, Material fontMaterial)
	{
		font = newFont;
		renderer.material.mainTexture = fontMaterial.mainTexture;
	}
}

/// <summary>
/// A font made from its definition asset (the character table that goes with the font texture).
/// </summary>
public class SpriteFont
{
	public TextAsset fontDef;

	public SpriteFont(TextAsset def)
	{
		fontDef = def;
	}
}
