/*
 * Supplies DynamicScrollView's items. ObjectAtIndex is called for each index from 0 to Count-1.
 */
using UnityEngine;

public abstract class ScrollViewDelegate : MonoBehaviour
{
	public abstract int Count { get; }
	public abstract GameObject ObjectAtIndex(int index);
}
