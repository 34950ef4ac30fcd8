/*
 * On click, hides every toHide panel and then shows every toShow panel, but only when toShow is
 * non-empty.
 */
using UnityEngine;

public class ShowHideButton : MonoBehaviour 
{
	public Showable[] toShow;
	public Showable[] toHide;
	public GarageBackButton back;

	public void _Click() 
	{
		if (toShow != null && toShow.Length > 0)
		{
			foreach (var c in toHide)
				c.Hide();
			
			foreach (var c in toShow)
				c.Show();
		}
	}
}
