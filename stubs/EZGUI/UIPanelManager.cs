// Stand-in for the EZ GUI plug-in's UIPanelManager, written from the game's calls.
using UnityEngine;

/// <summary>
/// Shows one of its panels at a time. The panels, in index order, are set in the inspector (the
/// scene builder). Panels have no transitions here, so BringIn and Dismiss act at once.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
	public GameObject[] panels;

	/// <summary>
	/// The panel in view; null before the first BringIn and after a Dismiss.
	/// </summary>
	public GameObject CurrentPanel;

	/// <summary>
	/// The panel shown when the scene starts; the others are hidden then, after the scene's Awake calls.
	/// </summary>
	public GameObject initialPanel;

	void Start()
	{
		if (CurrentPanel == null && initialPanel != null)
			BringInImmediate(System.Array.IndexOf(panels, initialPanel));
	}

	public void BringIn(int index)
	{
		BringInImmediate(index);
	}

	/// <summary>
	/// Every other panel is hidden, the one at index is shown.
	/// </summary>
	public void BringInImmediate(int index)
	{
		foreach (GameObject panel in panels)
			if (panel != panels[index])
				panel.active = false;
		CurrentPanel = panels[index];
		CurrentPanel.active = true;
	}

	public void Dismiss()
	{
		DismissImmediate();
	}

	public void DismissImmediate()
	{
		if (CurrentPanel != null)
			CurrentPanel.active = false;
		CurrentPanel = null;
	}
}
