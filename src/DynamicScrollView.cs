/*
 * Builds this object's list of child items from a ScrollViewDelegate. Init destroys the previous
 * items, then asks the delegate for Count objects and parents each one under this object. Count
 * and GetObjectAt rebuild the list on demand whenever it is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicScrollView : MonoBehaviour
{
	public readonly List<GameObject> currentItems = new List<GameObject>();
	
	public ScrollViewDelegate scrollDelegate;
	
	public bool initOnStart = false;
	
	void Start()
	{
		if (initOnStart)
		{
			Init();
		}
	}
	
	public void Clear()
	{
		foreach (GameObject obj in currentItems)
		{
			Destroy(obj.gameObject);
		}
		currentItems.Clear();
	}
	
	[ContextMenu("Init scroll")]
	public void Init()
	{
		Clear();
		
		int count = scrollDelegate.Count;
		for(int i=0; i<count; i++)
		{
			GameObject obj = scrollDelegate.ObjectAtIndex(i);
			obj.SetParentAndReset(gameObject);
			currentItems.Add(obj);
		}
	}
	
	public GameObject GetObjectAt(int index)
	{
		if (currentItems == null || currentItems.Count == 0)
		{
			Init();
		}
		
		// When the list is empty, Init runs first. If the delegate still reports zero items, the
		// list stays empty and any index throws ArgumentOutOfRangeException.
		return currentItems[index];
	}
	
	public int Count
	{
		get
		{
			if (currentItems == null || currentItems.Count == 0)
			{
				Init();
			}
			
			return currentItems.Count;
		}
	}
}
