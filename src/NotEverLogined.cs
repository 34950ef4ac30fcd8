/*
 * Component with no behaviour; its Start method is empty.
 */
using UnityEngine;
using DG.Tweening;

public class NotEverLogined : MonoBehaviour
{
	void Start () {
	}

}
