/*
 * Chooses the next prefab to spawn from a pool, picking at random among prefabs whose component
 * reports they are not on screen. Both GetRandomPrefab overloads read each prefab through the
 * component that objType selects; the overload that takes names also requires objectName to match
 * one of them. In MASTER mode, collectables follow a fruit-or-nut rotation driven by
 * Constants.in_countFruit and by the mode that GetRunThroughType remembers. In other modes, each
 * index from 0 to loopObject − 1 is handed out once before plain random picks take over. Awake has
 * to run first to size the pool and build the first-run lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectContainer : MonoBehaviour
{
	/// <summary>
	/// Selects which component (Collectable, Obstacle or MovingObstacle) each prefab is read
	/// through.
	/// </summary>
	public enum TYPE { COLLECTABLES, STATIC_OBSTACLES, DYNAMICS_OBSTACLES };
	
	public TYPE              objType;
	public GameObject[]      prefabs ;
	/// <summary>
	/// Number of leading prefab indices put into the first-run lists; 0 leaves both lists null,
	/// which turns the first-run logic off.
	/// </summary>
	public int               loopObject ;
	
	private GameObject       current;
	
	private int              int_randomIndex;
	private int              int_objLength;
	
	private List<int>        firstRunIndexsMASTER;
	private List<int>        firstRunIndexs;
	private List<int>        indexs ;
	
	/// <summary>
	/// Set by GetRunThroughType. MASTER nut picks skip collectables whose mode matches it.
	/// </summary>
	private Collectable.MODE mode ; // get previous mode
	
	// Use this for initialization
	void Awake () 
	{
		int_objLength     = prefabs.Length;
		int_randomIndex   = 0 ;
		
		// set index
		if ( loopObject > 0 )
		{
			firstRunIndexs       = new List<int>();
			firstRunIndexsMASTER = new List<int>();
			// For example, loopObject 3 fills both lists with 0, 1 and 2.
			for ( int i = 0; i < loopObject; i++ )
			{
				firstRunIndexs.Add( i );
				firstRunIndexsMASTER.Add( i );
			}
		}
	}
	
	///////////////////////// PROPERTIES //////////////////////////
	public int objectLength
	{
		get { return int_objLength; }
	}
	
	public int[] objectTypes
	{
		get 
		{
			// Builds a new array on each access from each prefab's Collectable type.
			int[] collectTypes = new int[int_objLength]; 
			for ( int i = 0; i < int_objLength; i++ )
			{
				Collectable obj        = prefabs[i].GetComponent<Collectable>();
				collectTypes[i]        = (int)obj.type ;
			}
			return collectTypes;
		}
	}
	///////////////////////// PUBLIC FUNCTIONS //////////////////////////
	// master mode only
	public int GetRunThroughType()
	{
		// Returns −1 outside MASTER or once the master list is empty. Each call removes the index
		// it draws, so each first-run prefab comes back at most once.
		int type = -1;
		
		if ( Constants.s_currentMode == "MASTER" && firstRunIndexsMASTER != null && firstRunIndexsMASTER.Count > 0 )
		{
			int in_random_idx   = Random.Range( 0, firstRunIndexsMASTER.Count );
			int prefabIndex     = firstRunIndexsMASTER[ in_random_idx ];
			firstRunIndexsMASTER.RemoveAt( in_random_idx );
			Collectable obj     = prefabs[prefabIndex].GetComponent<Collectable>();
			type                = (int)obj.type;
			mode                = obj.mode;
		}
		
		return type;
	}
	
	public GameObject GetRandomPrefab( string[] type )
	{
		indexs                        = new List<int>();
		int ln_length                 = type.Length;
		// Rounds to 0 or 1, choosing nut or fruit for this whole call.
		int in_random                 = Mathf.RoundToInt( Random.value );
		
		// adding prefabs not in screen 
		switch ( objType )
		{
		case TYPE.COLLECTABLES:
			for ( int i = 0; i < int_objLength; i++ )
			{
				Collectable obj      = prefabs[i].GetComponent<Collectable>();
				if ( !obj.isInScreen )
				{
					// type
					for ( int j = 0; j < ln_length; j++ )
					{
						// Stops after the first matching name, so each prefab is added once.
						if ( obj.objectName == type[j] )
						{
							// set seed before add
							if ( Constants.s_currentMode == "MASTER" ) // for master 
							{
								// fruit
								if ( Constants.in_countFruit >= 3 )
								{
									// At a count of 3 only fruits of in_fruitType qualify.
									// Otherwise the coin flip picks fruit or nut; a nut with a
									// mode must differ from the remembered mode, and MODE.NONE
									// collectables always qualify.
									if ( (int)obj.type == Constants.in_fruitType )
									{
										indexs.Add( i );
										break;
									}
								}
								else
								//객체 무작위 선택[Random]
								if ( in_random == 1 ) // fruit
								{
									if ( (int)obj.type == Constants.in_fruitType )
									{
										indexs.Add( i );
										break;
									}
								}
								else // nut
								if ( obj.mode != Collectable.MODE.NONE )
								{
									if ( obj.mode != mode )
									{
										indexs.Add( i );
										break;
									}
								}
								else
								{
									indexs.Add( i );
									break;
								}
							}
							else // for other 
							{
								indexs.Add( i );
								break;
							}
						}
					}
				}
			}
			break;
				
		case TYPE.STATIC_OBSTACLES:
			for ( int i = 0; i < int_objLength; i++ )
			{
				Obstacle obj      = prefabs[i].GetComponent<Obstacle>();
				if ( !obj.isInScreen )
				{
					// type
					for ( int j = 0; j < ln_length; j++ )
					{
						if ( obj.objectName == type[j] )
						{
							indexs.Add( i );
							break;
						}
					}
				}
			}
			break;
				
		case TYPE.DYNAMICS_OBSTACLES:
			for ( int i = 0; i < int_objLength; i++ )
			{
				MovingObstacle obj      = prefabs[i].GetComponentInChildren<MovingObstacle>();
				if ( !obj.isInScreen )
				{
					// type
					for ( int j = 0; j < ln_length; j++ )
					{
						if ( obj.objectName == type[j] )
						{
							indexs.Add( i );
							break;
						}
					}
				}
			}
			break;
		}
		
		// setting seed [ for master ]
		if ( indexs.Count > 0 )
		{
			// fruit and nut seed
			if ( objType == TYPE.COLLECTABLES && Constants.s_currentMode == "MASTER" )
			{
				// The counter only moves when a candidate was found. Picks made at counts 0, 1 and
				// 2 use the coin flip, and the pick at count 3 is forced to fruit and then resets
				// it.
				if ( Constants.in_countFruit >= 3 )
					Constants.in_countFruit = 0;
				else
					Constants.in_countFruit++;
			}
			
			// for other mode only
			// A first-run value is a prefab's index: only those still among the candidates are drawn.
			List<int> firstRun = Constants.s_currentMode != "MASTER" && firstRunIndexs != null ? firstRunIndexs.FindAll( indexs.Contains ) : null;
			if ( firstRun != null && firstRun.Count > 0 )
			{
				int index         = Random.Range( 0, firstRun.Count );
				// Turns the chosen prefab index back into its position in indexs. For example,
				// with indexs [1, 4, 6] and 6 drawn, the position is 2. The index is removed so it
				// is not drawn as first-run again.
				int_randomIndex   = indexs.IndexOf( firstRun[index] );
				firstRunIndexs.Remove( firstRun[index] );
			}
			else
				int_randomIndex = Random.Range( 0, indexs.Count );
			
			// return
			current = prefabs[ indexs[int_randomIndex] ];
			// current keeps the last pick; the list is cleared after use.
			indexs.Clear();
			return current;
		}
		
		// Returns null when no prefab qualifies.
		return null;
	}
	
	/// <summary>
	/// Follows the same rules without the name filter, so every prefab that is not on screen and
	/// passes the MASTER fruit-or-nut checks becomes a candidate.
	/// </summary>
	public GameObject GetRandomPrefab()
	{
		indexs                        = new List<int>();
		int in_random               = Mathf.RoundToInt( Random.value );
		
		// adding prefabs not in screen 
		switch ( objType )
		{
		case TYPE.COLLECTABLES:
			for ( int i = 0; i < int_objLength; i++ )
			{
				Collectable obj      = prefabs[i].GetComponent<Collectable>();
				if ( !obj.isInScreen )
				{
					// set seed before add
					if ( Constants.s_currentMode == "MASTER" ) // for master 
					{
						// fruit
						if ( Constants.in_countFruit >= 3 )
						{
							if ( (int)obj.type == Constants.in_fruitType )
								indexs.Add( i );
						}
						else
						// 객체 무작위 선택[Random]
						if ( in_random == 1 ) // fruit
						{
							if ( (int)obj.type == Constants.in_fruitType )
								indexs.Add( i );
						}
						else // nut
						if ( obj.mode != Collectable.MODE.NONE )
						{
							if ( obj.mode != mode )
								indexs.Add( i );
						}
						else
							indexs.Add( i );
					}
					else // for other 
						indexs.Add( i );
				}
			}
			break;
				
		case TYPE.STATIC_OBSTACLES:
			for ( int i = 0; i < int_objLength; i++ )
			{
				Obstacle obj      = prefabs[i].GetComponent<Obstacle>();
				if ( !obj.isInScreen )
					indexs.Add( i );
			}
			break;
				
		case TYPE.DYNAMICS_OBSTACLES:
			for ( int i = 0; i < int_objLength; i++ )
			{
				MovingObstacle obj      = prefabs[i].GetComponentInChildren<MovingObstacle>();
				if ( !obj.isInScreen )
					indexs.Add( i );
			}
			break;
		}
		
		// setting seed [ for master ]
		if ( indexs.Count > 0 )
		{
			// fruit and nut seed
			if ( objType == TYPE.COLLECTABLES && Constants.s_currentMode == "MASTER" )
			{
				if ( Constants.in_countFruit >= 3 )
					Constants.in_countFruit = 0;
				else
					Constants.in_countFruit++;
			}
			
			// for other mode only
			List<int> firstRun = Constants.s_currentMode != "MASTER" && firstRunIndexs != null ? firstRunIndexs.FindAll( indexs.Contains ) : null;
			if ( firstRun != null && firstRun.Count > 0 )
			{
				int index         = Random.Range( 0, firstRun.Count );
				// Same position lookup and removal as in the overload that takes names.
				int_randomIndex   = indexs.IndexOf( firstRun[ index ] );
				firstRunIndexs.Remove( firstRun[ index ] );
			}
			else
				int_randomIndex = Random.Range( 0, indexs.Count );
			
			// return
			current = prefabs[ indexs[int_randomIndex] ];
			indexs.Clear();
			return current;
		}
		
		return null;
	}
	
}
