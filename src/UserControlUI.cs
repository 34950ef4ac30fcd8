using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The on-screen controls of one control type; Init shows them only when that type is chosen.
/// </summary>
public class UserControlUI : MonoBehaviour
{
	public static List<UserControlUI> controls = new List<UserControlUI>();

	public Constants.ControllType type;
	public GameObject view;

	void Awake()
	{
		controls.Add(this);
		Init();
	}

	void OnDestroy()
	{
		controls.Remove(this);
	}

	public void Init()
	{
		(view != null ? view : gameObject).SetActive(type == Constants.Default.controllType);
	}
}
