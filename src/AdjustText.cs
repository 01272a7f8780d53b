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
            // Only screens classed below GEN_4G swap fonts; GEN values 2 and 3 keep the existing
            // font.
            switch (DeviceInfo.GEN) {
            case 3:
                Destroy(this);
                break;
            case 2:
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
