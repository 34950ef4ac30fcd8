using DG.Tweening;
using UnityEngine;

[RequireComponent (typeof(CameraPlainNavigation))]
public class CameraZoomPinch : MonoBehaviour {
	public Transform mCamera;
	public float speed = 1f;

	private CameraState state = CameraState.NORMAL;

	// How far the camera moves when zooming.
	public float zoomDistance = 50f;
	private Vector3 initialCameraPosition;

	private bool switchToZoomIn = false;
	private bool switchToZoomOut = false;
	CameraPlainNavigation nav;
	[HideInInspector]
	public Tween zoomTween;

	private enum CameraState {
		NORMAL,
		ZOOMIN
	}

	void Start () {
		state = CameraState.NORMAL;
		nav = GetComponent<CameraPlainNavigation>();
	}

	void Update ()  {
		if (Input.touchCount == 2) {
			// The anchor is re-read on every pinch frame, so panning between pinches moves it.
			initialCameraPosition = nav.currentXZPos;
			// In the zoom mode kill any zoom actions in progress.
			if (zoomTween != null) {
				zoomTween.Kill();
			}

			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in
			// each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			var zoomOffset = mCamera.transform.forward * deltaMagnitudeDiff * speed * Time.deltaTime;
			var newPosition = mCamera.position - zoomOffset;
			// Zoom out.
			if (deltaMagnitudeDiff > 0) {
				switchToZoomIn = false;
				switchToZoomOut = true;
			// Zoom in.
			} else {
				switchToZoomOut = false;
				switchToZoomIn = true;
			}

			// A live pinch stays within 1.5 × zoomDistance of the anchor, e.g. 75 units for 50. A
			// frame that would go past it is dropped, not clamped.
			if ((newPosition - initialCameraPosition).magnitude < (zoomDistance + zoomDistance / 2)) {
				mCamera.position = newPosition;
			}
		// The moment when we switch to zoom in.
		} else if (switchToZoomIn) {
			switchToZoomIn = false;
			state = CameraState.ZOOMIN;
			if (zoomTween != null) {
				zoomTween.Kill();
			}
			// The target is measured from the anchor, not the current position, so it is the same
			// however far the pinch went.
			zoomTween = DOTween.To(()=> mCamera.transform.position, x=> mCamera.transform.position = x,
				initialCameraPosition + mCamera.transform.forward*zoomDistance, 1f);
		// The moment when we switch to zoom out.
		} else if (switchToZoomOut) {
			switchToZoomOut = false;
			state = CameraState.NORMAL;
			if (zoomTween != null) {
				zoomTween.Kill();
			}
			zoomTween = DOTween.To(()=> mCamera.transform.position, x=> mCamera.transform.position = x,
				initialCameraPosition - mCamera.transform.forward * zoomDistance, 1f);
		}
	}
}
