/*
 * Builds and updates a centred row of page-indicator dots for a help scroll list. Awake places one
 * "on" dot in slot 0 and pageCount-1 "off" Dot instances after it. ChangePage, reached from dot
 * clicks and from the list's snap delegate, moves the active dot by swapping positions with the
 * off dot that holds the requested page. SetDefault restores the starting layout and scrolls the
 * list back to item 0.
 */
using UnityEngine;

public class DotControl : MonoBehaviour 
{
	private const float DOT_WIDTH = 32.0f;
	
	public GameObject dotOff;
	public GameObject dotOn;
	
	public int pageCount = 4;
	public float space = 10.0f;
	public bool enabledClick;
	
	public UIScrollList helpScroll;
	
	private UIButton dotActive;
	private Dot[] dots;
	private int currentIndex;
	
	private Transform[] items;
	private Transform moveItem;
	
	void Awake()
	{
		// Slots are space+DOT_WIDTH apart and start half the row width to the left. With the
		// defaults of 4 pages this gives -(10+32)*4*0.5 = -84, so slots are at -84, -42, 0 and 42.
		float firstDotPos = -1f*(space+DOT_WIDTH)*pageCount *0.5f;
		float pos = firstDotPos;
		Vector3 dotPos = new Vector3(transform.position.x+pos, transform.position.y, transform.position.z);
		GameObject mDot = (GameObject)Instantiate(dotOn, dotPos, Quaternion.identity);
		mDot.transform.parent = transform;
		dotActive = mDot.GetComponent<UIButton>(); 
		dotActive.controlIsEnabled = false;
		
		if(pageCount > 1) 
		{
			dots = new Dot[pageCount-1];
			for(int i=0; i < pageCount-1; i++)
			{
				pos = firstDotPos + (i+1)*(space+DOT_WIDTH); 
				dotPos = new Vector3(transform.position.x+pos, transform.position.y, transform.position.z);
				GameObject nDot = (GameObject)Instantiate(dotOff, dotPos, Quaternion.identity);
				nDot.transform.parent = transform;
				dots[i] = nDot.GetComponent<Dot>();
				dots[i].index = i;
				dots[i].page = i+1;
				dots[i].Init();
				if(!enabledClick)
				{
					dots[i].button.controlIsEnabled = false;
				}
			}
		}
		
		currentIndex = 0;
	}
	
	void Start()
	{
		helpScroll.AddItemSnappedDelegate(SnapDelegate);	
	}
	
	public void SnapDelegate(IUIListObject item)
	{
		ChangePage(item.Index);
	}
	
	public void ChangePage(int page)
	{
		Vector3 tempPos = dotActive.transform.position;
		for(int i=0; i<pageCount-1; i++)
		{
			// The swapped off dot takes over the page the active dot just left, so each page keeps
			// exactly one owner. Asking for the current page matches no off dot and changes
			// nothing.
			if(dots[i].page == page)
			{
				dotActive.transform.position = dots[i].transform.position;
				dots[i].transform.position = tempPos;	
				dots[i].page = currentIndex;
				currentIndex = page;
				break;
			}
		}
	}
	
	public void SetDefault()
	{
		float firstDotPos = -1f*(space+DOT_WIDTH)*pageCount *0.5f;
		float pos = firstDotPos;
		
		Vector3 dotPos = new Vector3(transform.position.x+pos, transform.position.y, transform.position.z);
		dotActive.transform.position = dotPos;
		
		for(int i=0; i < pageCount-1; i++)
		{
			pos = firstDotPos + (i+1)*(space+DOT_WIDTH); 
			dotPos = new Vector3(transform.position.x+pos, transform.position.y, transform.position.z);
			dots[i].transform.position = dotPos;
			dots[i].page = i+1;
		}
		
		currentIndex = 0;
		
		helpScroll.ScrollListTo(0);
	}
}
