using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown on a revive offer button, in real time (the crash slows time to zero). When it runs out
/// the offer closes and the finish window opens.
/// </summary>
public class reviveButtonTime : MonoBehaviour
{
	public float duration = 5f;
	public Image timerImage;
	public TextMeshProUGUI label;

	float timeLeft;
	bool running;

	public void StartTimer()
	{
		timeLeft = duration;
		running = true;
		Show();
	}

	public void StopTimer()
	{
		running = false;
	}

	void Update()
	{
		if (!running)
			return;
		timeLeft = Mathf.Max(0, timeLeft - Time.unscaledDeltaTime);
		Show();
		if (timeLeft > 0)
			return;
		running = false;
		ReviveManager.Instance.HideAndShowFinishWindow();
	}

	void Show()
	{
		if (timerImage != null)
			timerImage.fillAmount = duration > 0 ? timeLeft / duration : 0;
		if (label != null)
			label.text = ((int)Math.Ceiling(timeLeft)).ToString();
	}
}
