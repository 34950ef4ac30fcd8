/*
 * Back button for garage screens: it loads a fallback scene when none of the toHide panels is
 * showing, and otherwise hides toHide and shows toShow. HideAll lets static callers reach the
 * pooled instance.
 */
using UnityEngine;

public class GarageBackButton : InstanceBehaviour {
	public Showable[] toShow;
	public Showable[] toHide;
	public string sceneToLoadIfAllIsHidden;
	public GUI_CameraStateSwitcher switcher;

	void Start () 
	{
	}

	public static void HideAll()
	{
		var back = InstancePool.Get<GarageBackButton>();
		back.HideAllElements();
	}
	
	public void Click() 
	{
		var hideAll = true;
		// hideAll stays true only when no toHide entry reports showed, so an empty array also
		// counts as all hidden.
		foreach (var c in toHide)
			if (c.showed) hideAll = false;

		if (hideAll && !string.IsNullOrEmpty(sceneToLoadIfAllIsHidden))
			Application.LoadLevel(sceneToLoadIfAllIsHidden);
		else
			HideAll();
	}
	
	public void HideAllElements()
	{
		if (toHide != null && toHide.Length > 0)
		{
			foreach (var c in toHide)
				c.Hide();
		}
		
		if (toShow != null && toShow.Length > 0)
		{
			foreach (var c in toShow)
				c.Show();
		}		
	}
}
