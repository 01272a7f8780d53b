// Stand-in for the EZ GUI plug-in's UIScrollList and IUIListObject, written from the game's calls.
using System;
using UnityEngine;

public interface IUIListObject
{
	int Index { get; set; }
}

public delegate void ItemSnappedDelegate(IUIListObject item);

/// <summary>
/// A list of itemCount items (set in the inspector) scrolled from 0 (first item) to 1 (last item).
/// </summary>
public class UIScrollList : MonoBehaviour
{
	public int itemCount;
	public float scrollPosition;

	private ItemSnappedDelegate itemSnapped;

	private class ListItem : IUIListObject
	{
		public int Index { get; set; }
	}

	/// <summary>
	/// The item nearest the scroll position.
	/// </summary>
	public int SnappedItem
	{
		get { return Mathf.RoundToInt(scrollPosition * Math.Max(itemCount - 1, 0)); }
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate del)
	{
		itemSnapped += del;
	}

	public void ScrollListTo(float pos)
	{
		scrollPosition = Mathf.Clamp01(pos);
	}

	/// <summary>
	/// Host hook: the player swipes the list to the item at index. The list snaps to it and tells
	/// the delegates; an index outside the list does nothing and returns false.
	/// </summary>
	public bool Swipe(int index)
	{
		if (index < 0 || index >= itemCount)
			return false;
		ScrollListTo(itemCount > 1 ? index / (float)(itemCount - 1) : 0f);
		if (itemSnapped != null)
			itemSnapped(new ListItem { Index = index });
		return true;
	}
}
