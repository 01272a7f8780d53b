/*
 * On the first scene load, Awake gathers every LoadMaterial below this object and Start has them
 * load textures for the device. Once Constants.IS_LOADED is set, the object destroys itself
 * instead.
 */
using UnityEngine;

public class LoadUITextures : MonoBehaviour {
	
	public string PATH = "Game_UI/";
	public string PATH_HD = "Game_UI-hd/";
	public string HD = "-hd";
	
	private LoadMaterial[] objects;
	
	private static bool b_isFirstStart = false;
	private void Awake()
	{
		if(Constants.IS_LOADED)
		{
			b_isFirstStart = false;
			Destroy(gameObject);
		}
		else
		{
			b_isFirstStart = true;
			objects = GetComponentsInChildren<LoadMaterial>();
		}
	}
	
	private void Start()
	{
		if(b_isFirstStart)
		{
			LoadTextures();
		}
	}
	
	// create for SD, HD, iPad
	public void LoadTextures()
	{
		switch(DeviceInfo.GEN)
		{
			// iPad and retina share the HD folder and the -hd suffix; other generations get the SD
			// folder with no suffix.
			case DeviceInfo.GEN_IPAD: // ipad
				foreach(LoadMaterial o in objects)
				{
					o.LoadTexture(PATH_HD, HD);
				}
				break;
			case DeviceInfo.GEN_4G:	// iphone retina
				foreach(LoadMaterial o in objects)
				{
					o.LoadTexture(PATH_HD, HD);
				}
				break;
			default: // iphone
				foreach(LoadMaterial o in objects)
				{
					o.LoadTexture(PATH, string.Empty);
				}
				break;
		}
	}
	
}
