/*
 * Turns pointer drags into a steering value centred on 0.5 and, each frame, places the player's
 * lookAtPoint sideways from it. A drag adds its larger-axis delta times steerMultiplier times
 * 0.01, clamped to -0.34..1.34, and drags are ignored for about the first 0.2 s of updates.
 * Releasing the same pointer tweens fromValue back to 0.5 over returnTime while Update copies it
 * into steerValue; a new press kills the tween.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SliderCentric : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
	{

	float delayTimer = 0;
	bool delay = true;

	float sensitivity;
	void OnEnable()
	{
		instance = this;
	}

	void OnDisable()
	{
		instance = null;
	}

	public static SliderCentric instance;
	/// <summary>
	/// Static, so Start resets it to 0.5 for each new slider.
	/// </summary>
	public static float steerValue = 0.5f;
	public float sliderValue
	{
		get
		{
			return steerValue;
		}
	}
	public Vector2 clampValue = new Vector2(-250,250);


	[HideInInspector]
	public float fromValue = 0.5f;
	public float returnTime = 1;
	bool needTween;
	public float steerMultiplier = 2;
	private float controllMultiplier = 4;
	/// <summary>
	/// Holds the pointer id of the last press; the release is ignored for any other pointer.
	/// </summary>
	int touchID = -5;
	Transform point;

	Tweener tween ;
	PlayerControl control ;
	public bool autoGas = true;

	void Start()
	{
		steerValue = 0.5f;
		control = PlayerControl.instance;
		point = control.lookAtPoint;
		sensitivity = PlayerPrefs.GetFloat("control_sensitivity", 0.5f);
	}

	void Update()
	{
		if (delay)
		{
			delayTimer += Time.deltaTime;
			if (delayTimer > 0.2f)
			{
				delay = false;
				delayTimer = 0;
			}
		}

		if (needTween)
		{
			steerValue = fromValue;
		}

		// Example: steerValue 1.0 with sensitivity 0.5 gives 0.5 * (4 * 0.5) = 1 unit to the
		// right; the offset is clamped to 5 units either side.
		float cValue = steerValue-0.5f;
		point.position = control.transform.position + control.softTrackDirection.forward*5f +
		control.transform.right*Mathf.Clamp(cValue * (controllMultiplier * sensitivity), -5f, 5f);


	}

	void onTweenComplete()
	{
		needTween = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		touchID = eventData.pointerId;
		needTween = false;
		if (tween != null)
		{
			tween.Kill();
			tween = null;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (eventData.pointerId != touchID)
			return;
		needTween = true;
		fromValue = steerValue;
		// The tween targets the property by its name, so "fromValue" has to match the field.
		tween = HOTween.To(this, returnTime, new TweenParms().Prop("fromValue", 0.5f).OnComplete(onTweenComplete).Ease(EaseType.Linear));
	}

	public void OnDrag(PointerEventData eventData)
	{
		Vector2 dragForce = eventData.delta;

		if (delay)
		{
			return;
		}

		float value = 0;
		if (Mathf.Abs(dragForce.x) > Mathf.Abs (dragForce.y))
		{
			value = dragForce.x;
		}
		else
		{
			value = dragForce.y;
		}
		steerValue += value * steerMultiplier * 0.01f;
		steerValue = Mathf.Clamp(steerValue, -0.34f, 1.34f);
	}
}
