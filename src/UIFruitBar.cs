using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fuel gauge made of fruit slices; the slice at in_currentIndex fades out, then hides, and the
/// next one starts, until none remain and the car runs out of fuel.
/// </summary>
public class UIFruitBar : MonoBehaviour 
{
	
	// --------------------------------------------------------------
	// Constants
	// --------------------------------------------------------------
	private const float TIME_COUNT 	= 0.1f;				// Time Count for UpdateFuel();
	
	// --------------------------------------------------------------
	// Public Components
	// --------------------------------------------------------------
	public UIFuelBlock fuelBlock;						// The fruit slice for fuelBar demostration
	/// <summary>
	/// Seconds per slice; with TIME_COUNT 0.1 and 3 seconds, alpha drops by 0.0333 per tick, so one
	/// slice lasts about 30 ticks.
	/// </summary>
	public float timeForEachSlice	= 3f;				// How long for each fuel slice.
	
	// --------------------------------------------------------------
	// Private Variables
	// --------------------------------------------------------------
	private float 	f_alpha			= 0f;				// Alpha channel for fruit slice
	/// <summary>
	/// Slices before this index are hidden; it equals fruits.Length once every slice is spent.
	/// </summary>
	private int 	in_currentIndex = 0;				// Current index for fruits who will play blinking steadily.
	/// <summary>
	/// -1 means no fixed fruit type; in Master mode it holds the one type that refuels.
	/// </summary>
	private int 	in_lapMat 		= -1;				// Material index for certain fruit
	private float 	fuelDecrease 	= 0.05f;			// Fuel amount of decreasing.
	
	// -------------------------------------------------
	// GameObject
	// -------------------------------------------------
	private MeshRenderer[] fruits;						// Renderers of each fruit slices
	private CarController carControl;					// Player Control
	private ObjectManager objManager;					// Reference for CollectableContainer
	private Collectable.TYPE type;						// Enumeration for current collectable container
	
	// --------------------------------------------------------------
	// Public Functions
	// --------------------------------------------------------------
	/// <summary>
	/// Gets the type of material
	/// for the fruit the player collect.
	/// </summary>
	/// <returns>difference types (int).</returns>
	public int GetFruitMaterial(bool isRandom)
	{
		// Get the type for every CollectableContainer.
		if(isRandom)
		{
			// Get the running through type from CollectableContainer.
			int type = objManager.GetCurrentCollectableContainer().GetRunThroughType();
			
			// Not "-1" means a fixed type
			if(type != -1)
				in_lapMat = type;
			// Others
			else
			{
				// Builds every type except the current one, so a random pick never repeats the
				// previous lap's fruit.
				List<int> types = new List<int>();
				
				// If subTextLength is 1 and in_lapMat is 0, the list is empty and Random.Range(0,
				// 0) returns 0, so types[0] throws.
				for(int i = 0; i<Constants.loadSubText.subTextLength; i++)
				{
					if(in_lapMat != i)
						types.Add(i);
				}
				
				// The int overload of Random.Range excludes the max, so index always stays inside
				// the list.
				int index = Random.Range(0, types.Count);
				in_lapMat = types[index];
				types.Clear();
			}
		}
		
		// --
		// Assign to Constants
		// --
		Constants.in_fruitType = in_lapMat;
		
		
		
		// Returns the previous value unchanged when isRandom is false.
		return in_lapMat;
	}
	
	/// <summary>
	/// Updates the slice of the fruitBar display
	/// when player collect certain fruit.
	/// </summary>
	public void UpdateSlice()
	{
		// in_lapMat must not be -1 here, since it is cast to a Collectable.TYPE for the texture
		// lookup.
		fuelBlock.SetupSlice(in_lapMat);
	}
	
	// --------------------------------------------------------------
	// Life cycle function
	// --------------------------------------------------------------
	void Awake()
	{
		// Slice order follows the child hierarchy order; this order is the order in which they
		// drain.
		fruits = GetComponentsInChildren<MeshRenderer>();
		// Depends on scene objects named "Car" and "ObjectsManager"; GameObject.Find returns null
		// if either is renamed, and the GetComponent call then throws.
		carControl = GameObject.Find("Car").GetComponent<CarController>();
		objManager = GameObject.Find("ObjectsManager").GetComponent<ObjectManager>();
	}
	
	/// <summary>
	/// Master mode paints every slice with one refuelling type; other modes shuffle types from
	/// a_inFruitsType across the slices.
	/// </summary>
	void Start ()
	{
	// -------------------------------------------------
	// Detemine UI texture in Master mode
	// -------------------------------------------------
		if(Constants.s_currentMode == "MASTER")
		{
			// Get the type for every CollectableContainer.
			int type = objManager.GetCurrentCollectableContainer().GetRunThroughType();
			
			// -1 means the container has no fixed type, so one is picked at random.
			if(type == -1)
				type = Random.Range(0, Constants.loadSubText.subTextLength);
			
			// Assign texture for fruitBar's slices.
			for(int i = 0; i<fruits.Length; i++)
			{
				// The cast assumes the texture index and Collectable.TYPE values match.
				GetTextureFromType(i, (Collectable.TYPE)type);
			}
			
			// Change texture for fuelBar demonstration
			fuelBlock.SetupSlice(type);
			
			// --
			// Assign to Constants
			// --
			in_lapMat = type;
			Constants.in_fruitType = in_lapMat;
		}
		
	// -------------------------------------------------
	// Detemine UI texture in other modes
	// -------------------------------------------------
		else
		{
			// Hide the fuel block in expert mode.
			if(Constants.s_currentMode == "EXPERT" && fuelBlock != null)
			{
				// Expert mode only hides the renderers of the preview block; its slice texture is
				// not set here.
				fuelBlock.Hide();
			}
			
			// Reset in_lapMat
			in_lapMat = -1;
			// Outside Master mode in_lapMat stays -1, so AddNewSlice accepts any fruit type.
			Constants.in_fruitType = in_lapMat;
			
			// Holds the type drawn for the previous slice; -1 marks the first slice.
			int fruitType = -1;	// temporal type
			
			// Get the sub texture units from the xml
			int[] fruitsType = Constants.a_inFruitsType;
			// A copy, so removing entries leaves Constants.a_inFruitsType untouched.
			List<int> types = new List<int>();
			for(int i = 0; i<fruitsType.Length; i++)
			{
				types.Add(fruitsType[i]);
			}

			// Iterate through the fruit block
			for(int i = 0; i<fruits.Length;i++)
			{
				// Select the first time
				if(fruitType<0)
				{
					// a_inFruitsType must not be empty, or types[0] throws on the first slice.
					int index = Random.Range(0, types.Count);
					GetTextureFromType(i, (Collectable.TYPE)types[index] );
					fruitType = types[index];
					types.RemoveAt(index);
				}
				// Decide sub textures
				// Swap two variables.
				else
				{
					// After the first slice the pool size stays the same; a pool of one type has
					// only the held type to draw again.
					if(types.Count == 0)
						types.Add(fruitType);
					int index = Random.Range(0, types.Count);
					GetTextureFromType(i, (Collectable.TYPE)types[index] );
					
					// The type just drawn is held back from the next slice, while the earlier one
					// returns to the pool, so neighbouring slices never share a type when the pool
					// has two or more entries.
					int nextType = types[index];
					
					types.RemoveAt(index);
					types.Add(fruitType);
					
					fruitType = nextType;
				}
			}
			
			types = null;
		}
		
		
		
		// Reset index
		in_currentIndex = 0;
		// Sets the per-tick alpha step, e.g. 0.1 / 3 = 0.0333.
		fuelDecrease = TIME_COUNT/timeForEachSlice;
		
		// Start the alpha init.
		f_alpha = 1f;

	}
	
	/// <summary>
	/// Initialize the fruits renderer walking steadily
	/// with time, while playing.
	/// </summary>
	public void Init()
	{
		// Cancels any earlier schedule, so calling Init twice does not drain the gauge twice as
		// fast.
		CancelInvoke();
		InvokeRepeating("UpdateFuel", 0f, TIME_COUNT);
	}
	
	/// <summary>
	/// Pauses the fruit playing.
	/// </summary>
	public void Pause()
	{
		CancelInvoke();
	}

	// --------------------------------------------------------------
	// Core functions
	// --------------------------------------------------------------
	/// <summary>
	/// Updates the fuel.
	/// </summary>
	private void UpdateFuel()
	{
		// Pause and game over skip the tick without cancelling it, so draining picks up again on
		// its own.
		if(!Constants.IS_GAME_PAUSE && !Constants.IS_GAME_OVER)
		{
			// Initialize another one.
			if(f_alpha <= 0)
			{
				// Gameover if reached the end of fruit renderer.
				if(in_currentIndex >= fruits.Length)
				{
					// Stops further ticks so NoFuel is called only once.
					CancelInvoke();
					carControl.NoFuel();
				}
				// Reset alpha
				else
				{
					// Hides the spent slice and moves on; the next slice starts at full alpha.
					fruits[in_currentIndex].gameObject.active = false;
					in_currentIndex++;
					f_alpha = 1f;
				}
			}
			// Fade the current slice while playing.
			else if(in_currentIndex < fruits.Length)
			{
				// Computed every tick so that changes to timeForEachSlice at runtime take effect.
				fuelDecrease = TIME_COUNT/timeForEachSlice;
				f_alpha -= fuelDecrease;

				// Grey tint at half intensity; only the alpha changes to show fading.
				fruits[in_currentIndex].material.color = new Color(0.5f, 0.5f, 0.5f, f_alpha);
			}
			else
				f_alpha = 0f;
		}
	}
	
	/// <summary>
	/// Adds the new slice of the fruit
	/// via collecting by player.
	/// </summary>
	/// <param name="type">Type.</param>
	public bool AddNewSlice(Collectable.TYPE type)
	{
		// In Master mode only the chosen type refuels; returns false so the caller can tell the
		// fruit was refused.
		if( Constants.s_currentMode != "MASTER" || in_lapMat == (int)type )
		{
			// Reset alpha for demostration
			f_alpha = 1f;
			
			// Reset last fruit
			if(in_currentIndex < fruits.Length)
			{
				// Restores the slice that was fading to full before moving back by one.
				fruits[in_currentIndex].material.color = new Color(0.5f, 0.5f, 0.5f, f_alpha);
				fruits[in_currentIndex].gameObject.active = true;
			}
			
			// Add new slice
			if(in_currentIndex > 0 && in_currentIndex <= fruits.Length)
			{
				// Moves back one slice, which adds one slice of fuel. When every slice is gone,
				// index fruits.Length becomes fruits.Length - 1.
				int nextIndex = Mathf.Max(0, in_currentIndex - 1);
				fruits[nextIndex].gameObject.active = true;
				GetTextureFromType(nextIndex, type);
				in_currentIndex = nextIndex;
			}
			
			return true;
		}
		else
			return false;
	}
	
	/// <summary>
	/// Gets the texture from the collectable type.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="type">Type.</param>
	private void GetTextureFromType(int index, Collectable.TYPE type)
	{
		// Get the mesh to be applied
		Mesh mesh = fruits[index].gameObject.GetComponent<MeshFilter>().mesh;

		// Get the baseline in the tp2d image.
		Rect rect = Constants.loadSubText.FindTextureByType(type);

		// Get uvs
		Vector3[] vertices = mesh.vertices;
		// Expects a quad of at least four vertices; the UV order bottom-left, top-left, top-right,
		// bottom-right must match the mesh's vertex order.
		Vector2[] uvs = new Vector2[vertices.Length];
		uvs[0] = new Vector2(rect.x, rect.y);
		uvs[1] = new Vector2(rect.x, rect.yMax);
		uvs[2] = new Vector2(rect.xMax, rect.yMax);
		uvs[3] = new Vector2(rect.xMax, rect.y);
		
		// Set uv
		mesh.uv = uvs;
	}
}
