/*
 * Exposes a method that makes LevelManager recheck the player's level.
 */
using UnityEngine;

public class CheckLevelUpOnFinish : MonoBehaviour
{
    public void Check()
    {
        LevelManager.Instance.ForceLevelCheck();
    }
}
