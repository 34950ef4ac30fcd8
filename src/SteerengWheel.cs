/*
 * Rotates the wheel about Z from its starting rotation by (0.5 - sliderValue) * 180 degrees; a
 * slider value of 1 gives -90.
 */
using UnityEngine;

public class SteerengWheel : MonoBehaviour
{
	public SliderCentric slider;

	private bool inited;

	private Quaternion initialQ;

	private void Start()
	{
		if (!inited)
		{
			initialQ = transform.rotation;
			this.inited = true;
		}
	}

	private void Update()
	{
		transform.rotation = initialQ;
		transform.Rotate(new Vector3(0f, 0f, (0.5f - this.slider.sliderValue) * 180f));
	}
}
