/*
 * Tweens the camera cameraFrom through the field of view, near clip plane, position and rotation
 * of each camera in cameraTo in turn, and can then tween it back to its earlier pose. Start
 * creates a disabled hidden camera that holds the saved pose. setCameraPosition saves the pose
 * only while freezed is false and then sets freezed, so a chain of moves keeps the pose from
 * before the first move. Each finished move runs Complete, which moves on to the next target or
 * raises onComplete after the last one. getCameraBack tweens to the saved pose and clears freezed
 * when its rotation ends.
 */
using UnityEngine;
using DG.Tweening;

public class AnimateCameraTo : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so if there are several instances, the last one to wake is kept.
	/// </summary>
	public static AnimateCameraTo instance;

	public bool onStart = true;
	public Camera cameraFrom;
	public Camera[] cameraTo;
	public Ease easing;
	public float duration = 1f;

	public bool freezed;

	[HideInInspector]
	public Tweener zoomTweener;
	[HideInInspector]
	public Tweener znearTweener;
	[HideInInspector]
	public Tweener moveTweener;
	[HideInInspector]
	public Tweener rotateTweener;

	public UnityEngine.Events.UnityEvent onComplete;
	public UnityEngine.Events.UnityEvent onCompleteCustomStep;

	/// <summary>
	/// A disabled camera on a hidden "fakeCam" object, used only to store the pose to return to. It
	/// is created in Start.
	/// </summary>
	private Camera lastCameraSettings;
	/// <summary>
	/// Only Complete advances this.
	/// </summary>
	private int index = 0;

	void Awake()
	{
		instance = this;
	}

	void Start ()
	{
		GameObject go = new GameObject("fakeCam",typeof(Camera));
		lastCameraSettings = go.GetComponent<Camera>();
		lastCameraSettings.enabled = false;

		// Begins the chain at the first target, so cameraTo needs at least one camera when onStart
		// is set.
		if(onStart) setCameraPosition(cameraTo[0]);
		
	}

	public void setCameraPosition(Camera _camera)
	{
		// Killing without completing stops an interrupted move from running Complete and skipping
		// a step.
		if(moveTweener != null)
			moveTweener.Kill(false);
		if(rotateTweener != null)
			rotateTweener.Kill(false);

		if(!freezed) storeLastCamParams();

		freezed = true;

		// Field of view and near plane use DOTween's default ease, not easing.
		zoomTweener = DOTween.To(()=> cameraFrom.camera.fieldOfView , x=> cameraFrom.camera.fieldOfView = x, _camera.fieldOfView, duration);
		znearTweener = DOTween.To(()=> cameraFrom.camera.nearClipPlane , x=> cameraFrom.camera.nearClipPlane = x, _camera.nearClipPlane, duration);

		// Only the move tween calls Complete, and that call is what advances the chain.
		moveTweener = cameraFrom.transform.DOMove(_camera.transform.position, duration).SetEase(easing).OnComplete(Complete);
		rotateTweener = cameraFrom.transform.DORotate(_camera.transform.rotation.eulerAngles, duration).SetEase(easing);
	}

	public void Complete()
	{
		// With three targets, index becomes 1 and then 2 for the next two moves. When it reaches
		// 3, the chain ends and onComplete fires.
		index += 1;
		if(index > cameraTo.Length-1)
		{
			if(onComplete != null)
				onComplete.Invoke();
		}
		else{
			setCameraPosition(cameraTo[index]);
		}
	}


	/// <summary>
	/// Parents this object to CamFixTo's camera and tweens cameraFrom to that camera's lens
	/// settings and to zero local position and rotation over 0.7 seconds. SetUpdate(true) keeps
	/// these tweens running on unscaled time when Time.timeScale is slowed or zero.
	/// </summary>
	public void setCameraPositionCustom()
	{
		Debug.LogWarning("setCameraPositionStep");

		Camera _camera = CamFixTo.instance.camera;

		this.transform.parent = _camera.transform;
		// This object must carry a CamSmoothFollow, because GetComponent returns null otherwise
		// and the assignment throws.
		this.gameObject.GetComponent<CamSmoothFollow>().enabled = false;


		if(moveTweener != null)
			moveTweener.Kill(false);
		if(rotateTweener != null)
			rotateTweener.Kill(false);
		if(!freezed) storeLastCamParams();
		freezed = true;

		zoomTweener = DOTween.To(()=> cameraFrom.camera.fieldOfView , x=> cameraFrom.camera.fieldOfView = x, _camera.fieldOfView, 0.7f).SetUpdate(true);
		znearTweener = DOTween.To(()=> cameraFrom.camera.nearClipPlane , x=> cameraFrom.camera.nearClipPlane = x, _camera.nearClipPlane, 0.7f).SetUpdate(true);

		// When this move finishes it raises onCompleteCustomStep instead of advancing index.
		moveTweener = cameraFrom.transform.DOLocalMove(Vector3.zero, 0.7f).SetEase(easing).OnComplete(CompleteCustomStep).SetUpdate(true);
		rotateTweener = cameraFrom.transform.DOLocalRotate(Vector3.zero, 0.7f).SetEase(easing).SetUpdate(true);
	}

	public void CompleteCustomStep()
	{
		if(onCompleteCustomStep != null)
			onCompleteCustomStep.Invoke();
	}


	/// <summary>
	/// extraTime lengthens every tween of the return. For example, duration 1 and extraTime 0.5
	/// give 1.5 seconds.
	/// </summary>
	public void getCameraBack(float extraTime = 0)
	{
		if(moveTweener != null)
			moveTweener.Kill(false);
		if(rotateTweener != null)
			rotateTweener.Kill(false);
		zoomTweener = DOTween.To(()=> cameraFrom.camera.fieldOfView , x=> cameraFrom.camera.fieldOfView = x, lastCameraSettings.fieldOfView,duration+extraTime);
		znearTweener = DOTween.To(()=> cameraFrom.camera.nearClipPlane , x=> cameraFrom.camera.nearClipPlane = x, lastCameraSettings.nearClipPlane,duration+extraTime);

		moveTweener =cameraFrom.transform.DOMove(lastCameraSettings.transform.position, duration+extraTime).SetEase(easing);
		// Here the rotation tween ends the return. Clearing freezed lets the next
		// setCameraPosition save a fresh pose.
		rotateTweener = cameraFrom.transform.DORotate(lastCameraSettings.transform.rotation.eulerAngles, duration+extraTime).SetEase(easing).OnComplete(releaseCam);
	}

	private void storeLastCamParams()
	{
		// Values are copied into the hidden camera, so later tweens on cameraFrom leave the saved
		// pose unchanged.
		lastCameraSettings.transform.position = cameraFrom.transform.position;
		lastCameraSettings.transform.rotation = cameraFrom.transform.rotation;
		lastCameraSettings.fieldOfView = cameraFrom.fieldOfView;
		lastCameraSettings.nearClipPlane = cameraFrom.nearClipPlane;
	}

	private void releaseCam()
	{
		freezed = false;
	}
}
