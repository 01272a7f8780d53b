/*
 * Sets up the mode-select screen from the highest unlocked mode. Awake leaves only the beginner
 * button usable. Init must run after that: it enables every button up to and including
 * GameData.currentUnlockMode, draws stars for those modes, hides stars for locked ones, and writes
 * a hint naming the score needed to unlock the next mode. A mode string outside the five cases
 * changes nothing, so only the beginner button stays enabled.
 */
using UnityEngine;

public class UIModeSelect : MonoBehaviour 
{
	
	// --------------------------------------------------------------
	// Public Objects
	// --------------------------------------------------------------
	public UIButton beginnerBtn;
	public UIButton noviceBtn;
	public UIButton advancedBtn;
	public UIButton expertBtn;
	public UIButton masterBtn;
	
	public Stars beginnerStars;
	public Stars noviceStars;
	public Stars advancedStars;
	public Stars expertStars;
	public Stars masterStars;
	
	public SpriteText unlockText;

	void Awake()
	{
		beginnerBtn.controlIsEnabled = true;
		noviceBtn.controlIsEnabled = false;
		advancedBtn.controlIsEnabled = false;
		expertBtn.controlIsEnabled = false;
		masterBtn.controlIsEnabled = false;
	}
	
	public void Init()
	{
		// Each case is cumulative. For example, "ADVANCED" enables beginner, novice and advanced,
		// draws their stars, and hides expert and master stars.
		switch(GameData.currentUnlockMode)
		{
		case "BEGINNER":
			beginnerBtn.controlIsEnabled = true;
			beginnerStars.CheckStarScore("BEGINNER");
			noviceStars.HideStars();
			advancedStars.HideStars();
			expertStars.HideStars();
			masterStars.HideStars();
			// The score shown is the unlock value of the next mode, read through XmlParser, and it
			// is formatted with thousands separators.
			unlockText.Text = "Score " + Conversion.AddCommas(XmlParser.GetObjectsByMode("NOVICE").unlock)
							+ " points in Beginner to unlock Novice.";
			break;
		case "NOVICE":
			beginnerBtn.controlIsEnabled = true;
			noviceBtn.controlIsEnabled = true;
			beginnerStars.CheckStarScore("BEGINNER");
			noviceStars.CheckStarScore("NOVICE");
			advancedStars.HideStars();
			expertStars.HideStars();
			masterStars.HideStars();
			unlockText.Text = "Score " + Conversion.AddCommas(XmlParser.GetObjectsByMode("ADVANCED").unlock)
							+ " points in Novice to unlock Advanced.";
			break;
		case "ADVANCED":
			beginnerBtn.controlIsEnabled = true;
			noviceBtn.controlIsEnabled = true;
			advancedBtn.controlIsEnabled = true;
			beginnerStars.CheckStarScore("BEGINNER");
			noviceStars.CheckStarScore("NOVICE");
			advancedStars.CheckStarScore("ADVANCED");
			expertStars.HideStars();
			masterStars.HideStars();
			unlockText.Text = "Score " + Conversion.AddCommas(XmlParser.GetObjectsByMode("EXPERT").unlock)
							+ " points in Advanced to unlock Expert.";
			break;
		case "EXPERT":
			beginnerBtn.controlIsEnabled = true;
			noviceBtn.controlIsEnabled = true;
			advancedBtn.controlIsEnabled = true;
			expertBtn.controlIsEnabled = true;
			beginnerStars.CheckStarScore("BEGINNER");
			noviceStars.CheckStarScore("NOVICE");
			advancedStars.CheckStarScore("ADVANCED");
			expertStars.CheckStarScore("EXPERT");
			masterStars.HideStars();
			unlockText.Text = "Score " + Conversion.AddCommas(XmlParser.GetObjectsByMode("MASTER").unlock)
							+ " points in Expert to unlock Master.";
			break;
		case "MASTER":
			beginnerBtn.controlIsEnabled = true;
			noviceBtn.controlIsEnabled = true;
			advancedBtn.controlIsEnabled = true;
			expertBtn.controlIsEnabled = true;
			masterBtn.controlIsEnabled = true;
			beginnerStars.CheckStarScore("BEGINNER");
			noviceStars.CheckStarScore("NOVICE");
			advancedStars.CheckStarScore("ADVANCED");
			expertStars.CheckStarScore("EXPERT");
			masterStars.CheckStarScore("MASTER");
			// Master is the last mode, so there is nothing left to unlock and the hint is cleared.
			unlockText.Text = string.Empty;
			break;
		}
	}
}
