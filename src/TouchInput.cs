using UnityEngine;

/// <summary>
/// Touches as the garage cameras read them.
/// </summary>
public static class TouchInput
{
	public static bool isTouchDown()
	{
		foreach (var touch in Input.touches)
			if (touch.phase == TouchPhase.Began)
				return true;
		return false;
	}

	public static int touchCount
	{
		get { return Input.touchCount; }
	}

	public static Touch[] touches
	{
		get { return Input.touches; }
	}
}
