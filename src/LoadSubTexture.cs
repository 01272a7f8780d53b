/*
 * Looks up where a collectable fruit's icon sits inside a texture atlas. FindTextureByType turns a
 * Collectable.TYPE into an icon file name from the constants below, then scans the subtextures
 * list inherited from LoadTextureAtlas for an entry with that name and returns its rectangle. The
 * list has to be filled before a lookup for any match to be found.
 */
using UnityEngine;

public class LoadSubTexture : LoadTextureAtlas {
	
	/// <summary>
	/// Atlas entry names; a lookup succeeds only when one equals a SubTexture name exactly,
	/// including the .png suffix.
	/// </summary>
	private const string BLOOD = "ui_fruit_bloodmoro.png"; //BLOOD
	private const string CARA = "ui_fruit_caracara.png"; //CARA
	private const string DANCY = "ui_fruit_dancy.png"; //DANCY
	private const string FAIRCHILD = "ui_fruit_fairchild.png"; //FAIRCHILD
	private const string NUGGET = "ui_fruit_goldnugget.png"; //NUGGET
	private const string GRAPEFRUIT = "ui_fruit_grapefruit.png"; //GRAPEFRUIT
	private const string HONEY = "ui_fruit_honey.png"; //HONEY
	private const string KEYLIME = "ui_fruit_keylime.png"; //KEYLIME
	private const string LEMON = "ui_fruit_lemon.png"; //LEMON
	private const string MELOGOLD = "ui_fruit_melogold.png"; //MELOGOLD
	private const string MINNEOLA = "ui_fruit_minneola.png"; //MINNEOLA
	private const string MURCOTT = "ui_fruit_murcott.png"; //MURCOTT
	private const string NAVEL = "ui_fruit_navel.png"; //NAVEL
	private const string ORLANDO = "ui_fruit_orlando.png"; //ORLANDO
	private const string PERSIANLIME = "ui_fruit_persianlime.png"; //PERSIANLIME
	private const string PIXIE = "ui_fruit_pixie.png"; //PIXIE
	private const string PUMMELO = "ui_fruit_pummelo.png"; //PUMMELO
	private const string RIOSTAR = "ui_fruit_riostar.png"; //RIOSTAR
	private const string ROYAL = "ui_fruit_royal.png"; //ROYAL
	private const string SATSUMA = "ui_fruit_satsuma.png"; //SATSUMA
	private const string SHASTAGOLD = "ui_fruit_shastagold.png"; //SHASTAGOLD
	private const string SWEETIE = "ui_fruit_sweetie.png"; //SWEETIE
	private const string VALENCIA = "ui_fruit_valencia.png"; //VALENCIA
	
	/// <summary>
	/// Does no setup of its own; the base constructor still runs.
	/// </summary>
	public LoadSubTexture () {		
		
	}
	
	/// <summary>
	/// Maps the enum to its file name, then returns the rect of the first subtexture with that
	/// name. A name absent from the atlas yields Rect(0,0,0,0), so a zero width marks a failed
	/// lookup. Example: Satsuma gives ui_fruit_satsuma.png and, if the atlas holds it, that entry's
	/// rect.
	/// </summary>
	public Rect FindTextureByType(Collectable.TYPE type)
	{
		string findKey = string.Empty;
		switch(type)
		{
			case Collectable.TYPE.Blood:
				findKey = BLOOD;
				break;
			case Collectable.TYPE.Cara:
				findKey = CARA;
				break;
			case Collectable.TYPE.Dancy:
				findKey = DANCY;
				break;
			case Collectable.TYPE.Fairchild:
				findKey = FAIRCHILD;
				break;
			case Collectable.TYPE.Grapefruit:
				findKey = GRAPEFRUIT;
				break;
			case Collectable.TYPE.Honey:
				findKey = HONEY;
				break;
			case Collectable.TYPE.KeyLime:
				findKey = KEYLIME;
				break;
			case Collectable.TYPE.Lemon:
				findKey = LEMON;
				break;
			case Collectable.TYPE.MeloGold:
				findKey = MELOGOLD;
				break;
			case Collectable.TYPE.Minneloa:
				findKey = MINNEOLA;
				break;
			case Collectable.TYPE.Murcott:
				findKey = MURCOTT;
				break;
			case Collectable.TYPE.Navel:
				findKey = NAVEL;
				break;
			case Collectable.TYPE.Nugget:
				findKey = NUGGET;
				break;
			case Collectable.TYPE.Orlando:
				findKey = ORLANDO;
				break;
			case Collectable.TYPE.PersianLime:
				findKey = PERSIANLIME;
				break;
			case Collectable.TYPE.Pixie:
				findKey = PIXIE;
				break;
			case Collectable.TYPE.Pummelo:
				findKey = PUMMELO;
				break;
			case Collectable.TYPE.RioStar:
				findKey = RIOSTAR;
				break;
			case Collectable.TYPE.Royal:
				findKey = ROYAL;
				break;
			case Collectable.TYPE.Satsuma:
				findKey = SATSUMA;
				break;
			// Shatsa maps to the shastagold image and Minneloa to minneola; the constant's
			// spelling, not the enum's, is what must match the atlas.
			case Collectable.TYPE.Shatsa:
				findKey = SHASTAGOLD;
				break;
			case Collectable.TYPE.Sweetie:
				findKey = SWEETIE;
				break;
			case Collectable.TYPE.Valencia:
				findKey = VALENCIA;
				break;
			default:
				break;
		}
	    // Linear scan in list order, so with duplicate names the earliest entry wins.
	    foreach(SubTexture sub in subtextures)
		{
			if(sub.name == findKey){
				return sub.rect;
			}
		}
		return new Rect(0,0,0,0);
	}

}
