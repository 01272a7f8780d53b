// Stand-in for the EZ GUI plug-in's AutoSpriteBase and AutoSprite, written from the game's calls.
using UnityEngine;

/// <summary>
/// A sprite drawn by its MeshRenderer: its size on screen, its tint, the camera it is sized for and
/// the region of its texture (in pixels) it shows.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class AutoSpriteBase : MonoBehaviour
{
	public float width;
	public float height;
	public Color Color = Color.white;
	public Camera renderCamera;
	public Rect pixelRect;

	public void SetCamera(Camera cam)
	{
		renderCamera = cam;
	}

	public void Setup(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetUVsFromPixelCoords(Rect pxCoords)
	{
		pixelRect = pxCoords;
	}
}

public class AutoSprite : AutoSpriteBase
{
}
