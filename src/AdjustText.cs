using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class AdjustText : MonoBehaviour {
	
	private string s_tName;
	private SpriteText spText;
    private bool b_isFirstStart;
	public string fontName  = string.Empty;
	
	/// <summary>
	/// Runs once per component; when Constants.IS_LOADED is already set the component removes
	/// itself and Start does nothing.
	/// </summary>
	void Awake() {
		if (Constants.IS_LOADED) {
			b_isFirstStart = false;
			Destroy(this);
			return;
		}
		
		b_isFirstStart = true;
		spText = GetComponent<SpriteText>();
		s_tName = renderer.material.mainTexture.name;
	}
	
	void Start() {
		if (b_isFirstStart) {
            // Only screens classed below GEN_4G swap fonts; GEN_4G and GEN_IPAD keep the existing
            // font.
            switch (DeviceInfo.GEN) {
            case DeviceInfo.GEN_IPAD:
                Destroy(this);
                break;
            case DeviceInfo.GEN_4G:
                Destroy(this);
                break;
                default:
                    // With no font name set in the inspector, the font asset is named after the
                    // current texture plus "_txt".
                    if (fontName == string.Empty) {
                        fontName = s_tName + "_txt";
                    }
            
                    // Both the font data and its texture must exist under
                    // Resources/Calteno_ui_fonts, or the loads return null.
                    SpriteFont font = new SpriteFont(Resources.Load("Calteno_ui_fonts/" + fontName, typeof(TextAsset)) as TextAsset);
                    renderer.material.mainTexture = Resources.Load("Calteno_ui_fonts/" + s_tName, typeof(Texture2D)) as Texture2D;
                    spText.SetFont(font, renderer.material); 
                break;
        }
        }
	}
}
