/*
 * On click, hands off to ReviveManager to hide its window and show the finish window.
 */
using UnityEngine;

public class FinishGameButton : MonoBehaviour
{
    public void OnClick()
    {
    	ReviveManager.Instance.HideAndShowFinishWindow();
	}
}
