/*
 * Shows a fact text and its matching image on the UI camera. Awake attaches an AutoSprite to the
 * image object. Start calls SetupSlice(true) only the first time in a run, and only when save data
 * exists; later runs call SetupSlice(false), which reuses the fact already stored in Constants.
 * SetupSlice sizes, maps and rotates the sprite from loadTip.rectPixel.
 */
using UnityEngine;

public class CitrusFact : MonoBehaviour 
{
	public GameObject image;
	public SpriteText factText;
	
	private AutoSprite fruit;
	private Camera uiCamera;
	
	void Awake()
	{
		fruit = image.AddComponent<AutoSprite>();
		uiCamera = GameObject.Find("UI Camera").camera;
		fruit.SetCamera(uiCamera);
	}
	
	void Start()
	{
		if(Constants.b_loadedFact)
		{
			SetupSlice(false);
		}
		else
		{
			Constants.b_loadedFact = true;
			if(FacebookSaveData.isSave)
			{
				SetupSlice(true);
			}
		}
	}
	
	public void SetupSlice(bool isUpdate)
	{
		if(isUpdate)
		{
			Constants.fact = Constants.loadTip.GetFactData(Constants.s_currentMode);
		}
		factText.Text = Constants.fact.textInfo;
		// The Setup and UV calls below read loadTip.rectPixel after this lookup by the fact's
		// image name.
		Constants.loadTip.FindTextureByType(Constants.fact.imageName);
		
		// GEN_3G and GEN_UNKNOW devices draw the sprite at twice the pixel size of the texture
		// region. All others draw it at 1:1.
		if(DeviceInfo.GEN == DeviceInfo.GEN_3G || DeviceInfo.GEN == DeviceInfo.GEN_UNKNOW)
		{
			fruit.Setup(Constants.loadTip.rectPixel.width*2.0f, Constants.loadTip.rectPixel.height*2.0f);
		}
		else
		{
			fruit.Setup(Constants.loadTip.rectPixel.width, Constants.loadTip.rectPixel.height);
		}
		fruit.SetUVsFromPixelCoords(Constants.loadTip.rectPixel);
		
		// Portrait regions are turned 90 degrees about Z. For example, a 40x80 region is rotated
		// and an 80x40 one is not.
		if(fruit.width < fruit.height)
		{
			fruit.transform.localEulerAngles = new Vector3(0.0f,0.0f,90.0f);
		}
		else
		{
			fruit.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
		}
	}
	
	
}
