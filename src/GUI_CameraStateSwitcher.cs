/*
 * Switches the garage camera between a zoomed-out and a zoomed-in view, triggered by pinch
 * gestures, Toggle, or the F and G keys. PinchUp tweens to the close view, records which
 * GuiElements were showing and hides them; PinchDown tweens back and reshows exactly the recorded
 * elements. Each switch also flips the logo's visibility. The state field guards both directions,
 * so repeated calls in one direction do nothing.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;

public class GUI_CameraStateSwitcher : MonoBehaviour
{
	[HideInInspector]
    public enum camState
    {
        OUT = 0,
        IN,
    };

    public Showable[] GuiElements;

	/// <summary>
	/// Parallel to GuiElements by index; PinchUp fills it and PinchDown reads it.
	/// </summary>
	private List<bool> showableStates;

    public Showable LogoTexture;

	[HideInInspector]
    public camState state = camState.OUT;

	[HideInInspector]
	public Holoville.HOTween.Tweener pinchTweener,zoomTweener,znearTweener;

	[HideInInspector]
	public Holoville.HOTween.Tweener[] topElementsTweener,bottomElementsTweener,leftElementsTweener,rightElementsTweener;

	[HideInInspector]
	public Camera cam;
	private bool zoomedIn = false;

	public float timeToSwitch = 1.3f;

	public float pinchGestureDistance = 20;

	public float zoomInFov = 25;
	public float zoomInDistance = 15;
	public float zoomOutFov = 24;
	public float zoomOutDistance = 23;

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.F))
		{
			PinchUp();
		}

		if (Input.GetKeyDown(KeyCode.G))
		{
			PinchDown();
		}
	}

	/// <summary>
	/// Finger positions stored at pinch start and compared with the end positions in
	/// FingerGestures_OnPinchEnd.
	/// </summary>
	Vector2 pinchBegin_1;
	Vector2 pinchBegin_2;
	
    void Start()
    {
		state = camState.OUT;
		showableStates = new List<bool>();
		cam = Camera.main;

		// 1024x768 (1.33) gives 28, 16:10 (1.6) gives 26, and 16:9 (1.78) gives 23.
		var aspectRatio = (float)Screen.width / (float)Screen.height;

		// Ratios of 1.3 or less, and of 1.7 or more, take the last branch and get 23.
		if (aspectRatio > 1.3f && aspectRatio < 1.45f)
			zoomInFov = 28;
		else if (aspectRatio >= 1.45f && aspectRatio < 1.7f)
			zoomInFov = 26;
		else
			zoomInFov = 23;
    }

    void OnEnable()
    {
    }

    void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        pinchBegin_1 = fingerPos1;
        pinchBegin_2 = fingerPos2;
    }

    void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        var d1 = Vector2.Distance(pinchBegin_1, pinchBegin_2);
        var d2 = Vector2.Distance(fingerPos1, fingerPos2);
        // Fingers that end farther apart than they began zoom in; an equal or shorter distance
        // zooms out.
        if (d1 < d2)
            PinchUp();
        else
            PinchDown();
    }


    void OnDisable()
    {
    }

    public void Toggle()
    {
        if (state == camState.IN)
            PinchDown();
        else
            PinchUp();
    }

    /// <summary>
    /// Flips the logo between shown and hidden; both switches call it, so the logo alternates with
    /// each zoom change.
    /// </summary>
    private void careTakeScreenshotButton()
    {
        if (LogoTexture != null)
            if (LogoTexture.showed)
                LogoTexture.Hide();
            else
                LogoTexture.Show();
    }

    void PinchUp()
    {
        // Zooming in while already in changes nothing.
        if (state == camState.IN)
            return;
        state = camState.IN;
        Zoom(zoomInFov, zoomInDistance);

        // The shown elements are hidden; their states are kept so that PinchDown shows them again.
        showableStates.Clear();
        foreach (var element in GuiElements)
        {
            showableStates.Add(element.showed);
            if (element.showed)
                element.Hide();
        }
        careTakeScreenshotButton();
    }

	void PinchDown()
    {
        if (state == camState.OUT)
            return;
        state = camState.OUT;
        Zoom(zoomOutFov, zoomOutDistance);

        // Elements are reshown by index, so GuiElements must keep the same order and length
        // between PinchUp and PinchDown.
        for (int i = 0; i < showableStates.Count; i++)
            if (showableStates[i])
                GuiElements[i].Show();
        careTakeScreenshotButton();
    }

    /// <summary>
    /// Tweens the camera's field of view and its garage orbit's distance over timeToSwitch. A
    /// switch midway replaces the running tweens.
    /// </summary>
    void Zoom(float fov, float distance)
    {
        if (zoomTweener != null)
            zoomTweener.Kill();
        if (pinchTweener != null)
            pinchTweener.Kill();
        // HOTween finds the properties by the strings fieldOfView and distance, so those must
        // match the member names on Camera and cameraOrbitGarage.
        zoomTweener = HOTween.To(cam, timeToSwitch, new TweenParms().Prop("fieldOfView", fov));
        pinchTweener = HOTween.To(cam.GetComponent<cameraOrbitGarage>(), timeToSwitch, new TweenParms().Prop("distance", distance));
    }
}
