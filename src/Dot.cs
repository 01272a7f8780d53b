/*
 * Page-indicator dot whose UIButton calls ChangePanel on click, which asks the parent DotControl
 * to switch to this dot's page. Init must run after the dot has been parented, because it fetches
 * DotControl from the parent.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class Dot : MonoBehaviour 
{
	private int in_page; 
	private int in_index;
	
	private UIButton uiButton;
	private DotControl control;

	public int index
	{
		get { return in_index; }
		set { in_index = value; }
	}
	
	public int page
	{
		get { return in_page; }
		set { in_page = value; }
	}

	public UIButton button { get { return uiButton; } }
	
	void Awake()
	{
		uiButton = GetComponent<UIButton>();
		uiButton.scriptWithMethodToInvoke = this;
		uiButton.methodToInvoke = "ChangePanel";
	}

	public void Init()
	{
		control = transform.parent.GetComponent<DotControl>();
	}

	public void ChangePanel()
	{
		control.ChangePage(in_page);
	}
}
