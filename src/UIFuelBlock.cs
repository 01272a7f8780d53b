using UnityEngine;

/// <summary>
/// Preview of the fruit slice that shows which fruit type refuels.
/// </summary>
public class UIFuelBlock : MonoBehaviour 
{
	
	// --------------------------------------------------------------
	// Public Components
	// --------------------------------------------------------------
	public GameObject fruitSlice;			// Fruit slice which to be demostrated
	
	// --------------------------------------------------------------
	// GameObject
	// --------------------------------------------------------------
	MeshRenderer[] uis;
	
	// --------------------------------------------------------------
	// Initialize
	// --------------------------------------------------------------
	void Awake()
	{
		// Cached once; renderers added later are not affected by Hide or Show.
		uis = GetComponentsInChildren<MeshRenderer>();
	}
	
	// --------------------------------------------------------------
	// Manipulation
	// --------------------------------------------------------------
	
	/// <summary>
	/// Sets up the demostral fruitslice.
	/// </summary>
	/// <param name="type"> Fruit type.</param>
	public void SetupSlice(int type)
	{
		// Get the mesh to be applied
		Mesh mesh = fruitSlice.GetComponent<MeshFilter>().mesh;

		// Get the baseline in the tp2d image.
		Rect rect = Constants.loadSubText.FindTextureByType((Collectable.TYPE)type);

		// Get uvs
		Vector3[] vertices = mesh.vertices;
		// Same UV layout as UIFruitBar, so it needs a quad with the same vertex order.
		Vector2[] uvs = new Vector2[vertices.Length];
		uvs[0] = new Vector2(rect.x, rect.y);
		uvs[1] = new Vector2(rect.x, rect.yMax);
		uvs[2] = new Vector2(rect.xMax, rect.yMax);
		uvs[3] = new Vector2(rect.xMax, rect.y);
		
		// Set uv
		mesh.uv = uvs;
	}
	
	/// <summary>
	/// Hides this UI window.
	/// </summary>
	public void Hide()
	{
		// Only the renderers are disabled; the GameObjects stay active.
		foreach(MeshRenderer ui in uis)
		{
			ui.enabled = false;
		}
	}
	
	/// <summary>
	/// Shows this UI window.
	/// </summary>
	public void Show()
	{
		foreach(MeshRenderer ui in uis)
		{
			ui.enabled = true;
		}
	}
}
