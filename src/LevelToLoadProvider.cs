/*
 * Returns the level prefab whose list index equals the static map value, so the list order must
 * match RaceMap's numeric values.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelToLoadProvider : MonoBehaviour
{
	public static RaceMap map = RaceMap.Highway;

	[SerializeField]
	List<GameObject> levels;

	public  GameObject GetLevel() {
		return levels[(int)map];
	}

}
