/*
 * Toggleable booster-selection button: clicks are passed to subscribers through OnClicked, and
 * setting State fades the image between full and dimmed alpha.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectBooster : MonoBehaviour
{
	[SerializeField] 
	private Image me;
	
	[SerializeField]
	private bool isSelected;
	
	public BoosterType type;

	public event Action<SelectBooster> OnClicked;

	void Start()
	{
		SetState();
	}

	public void OnClick(){
		if(OnClicked != null){
			OnClicked(this);
		}
	}
	
	public bool State {
		get { return isSelected; }
		set
		{
			this.isSelected = value;
			SetState();
		}
	}
	
	private void SetState(){
		// Fades over 0.4 seconds, ignoring time scale.
		me.CrossFadeAlpha(isSelected? 1.0f : 0.3f, 0.4f, true);
	}
}
