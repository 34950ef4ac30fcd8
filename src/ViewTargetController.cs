using UnityEngine;

/// <summary>
/// Moves the garage view target between two local positions; SetPosition takes the 360° camera's
/// turn as 0 to 1 and goes out and back over a full turn, so 0° and 360° agree.
/// </summary>
public class ViewTargetController : MonoBehaviour
{
	public static ViewTargetController instance;

	public Vector3 startPosition;
	public Vector3 endPosition;
	public float position;

	void Awake()
	{
		instance = this;
	}

	public void SetPosition(float p)
	{
		position = p - Mathf.FloorToInt(p);
		transform.localPosition = startPosition + (endPosition - startPosition) * (1f - Mathf.Abs(2f * position - 1f));
	}
}
