/*
 * Component whose Start has an empty body, so it does nothing at run time.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionLabel : MonoBehaviour
{
	void Start()
	{
	}
}
