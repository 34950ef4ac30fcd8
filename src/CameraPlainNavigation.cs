/*
 * Pans a camera across the horizontal plane with single-pointer drags and lets the motion glide to
 * a stop after release. OnBeginDrag marks the gesture busy when more than one touch is present;
 * otherwise it kills any running zoom tween on the CameraZoomPinch. OnDrag turns each pointer
 * delta into offsets along the camera's right vector and its flattened forward vector, and applies
 * them through SetNewPos. OnEndDrag turns smoothing on, and Update then shrinks the last offsets
 * each frame until both fall below Vector3.kEpsilon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CameraPlainNavigation : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
	public Transform mCamera;
	public float xSpeed = 1f;
	public float ySpeed = 1f;
	public float smoothing = 10f;
	public Vector3 currentXZPos;
	public CameraZoomPinch pinch;

	private bool smooth;
	private bool busy;
	private Vector3 velocityX;
	private Vector3 velocityY;
	private Vector3 lastVelocityX;
	private Vector3 lastVelocityY;

	void Start () {
		currentXZPos = mCamera.transform.position;
		pinch = GetComponent<CameraZoomPinch>();
	}

	public void OnDrag (PointerEventData eventData) {
		// Dragging is ignored while a multitouch gesture is active.
		if (busy || Input.touchCount > 1) {
			smooth = false;
			velocityX = Vector3.zero;
			velocityY = Vector3.zero;
			return;
		}

		smooth = false;
		// Dividing by Screen.dpi makes the pan follow physical finger travel rather than pixel
		// count, so screens with different densities pan the same distance.
		velocityX = mCamera.transform.right * (eventData.delta.x / Screen.dpi) * xSpeed * Time.deltaTime;
		velocityY = mCamera.transform.forward * (eventData.delta.y / Screen.dpi) * ySpeed * Time.deltaTime;
		// Zeroing y keeps the forward component on the ground plane, so a tilted camera does not
		// rise or sink while panning vertically.
		velocityY.y = 0f;
		SetNewPos(velocityX, velocityY);
	}

	public void OnBeginDrag (PointerEventData eventData) {
		if (Input.touchCount > 1) {
			smooth = false;
			velocityX = Vector3.zero;
			velocityY = Vector3.zero;
			busy = true;
			return;
		}

		if (pinch.zoomTween != null) {
			pinch.zoomTween.Kill();
		}
		busy = false;
	}

	public void OnEndDrag (PointerEventData eventData) {
		if (busy) {
			smooth = false;
			velocityX = Vector3.zero;
			velocityY = Vector3.zero;
			return;
		}

		if (eventData.delta.magnitude > 0f) {
			if (velocityX.magnitude > 0f || velocityY.magnitude > 0f) {
				smooth = true;
			}
		}
	}

	public void Update () {
		if (smooth) {
			// Each frame scales the velocity by 1 - deltaTime * smoothing / dpi; with deltaTime
			// 0.02, smoothing 10 and dpi 200, the factor is 0.999.
			velocityX *= 1f - Time.deltaTime * smoothing / Screen.dpi;
			velocityY *= 1f - Time.deltaTime * smoothing / Screen.dpi;
			if (velocityX.magnitude < Vector3.kEpsilon && velocityY.magnitude < Vector3.kEpsilon) {
				smooth = false;
			}
			SetNewPos(velocityX, velocityY);
		}
	}

	private void SetNewPos (Vector3 xTrans, Vector3 yTrans) {
		// currentXZPos shifts by the same pan offset as the camera, and CameraZoomPinch reads it
		// as its zoom origin.
		currentXZPos += -xTrans - yTrans;
		mCamera.position = mCamera.position - xTrans - yTrans;
	}
}
