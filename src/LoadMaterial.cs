/*
 * Loads the Resources texture at path + textureName + end into the material, so "bg" with
 * "Game_UI-hd/" and "-hd" loads "Game_UI-hd/bg-hd".
 */
using UnityEngine;

public class LoadMaterial : MonoBehaviour {
	
	public Material material;
	
	public string textureName = string.Empty;
	
	public void LoadTexture(string path, string end)
	{
		material.mainTexture = Resources.Load(path + textureName + end, typeof(Texture2D)) as Texture2D;
	}
	
}
