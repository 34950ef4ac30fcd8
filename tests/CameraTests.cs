/*
 * Drives three camera behaviours frame by frame through the host. A touch drag orbits the garage
 * camera around the car and springs back once released. A pan glides on after the drag ends and
 * then stops. AnimateCameraTo flies a camera through its stops, fires onComplete once, and returns
 * to the saved view on request.
 */
using UnityEngine;
using Xunit;

public class CameraTests : TestBase
{
    /// <summary>
    /// Sets a single touch at a fixed screen point with a horizontal delta, then advances one frame
    /// at 30 fps.
    /// </summary>
    static void Touch(TouchPhase phase, float dx)
    {
        Input.SetTouches(new Touch { fingerId = 0, phase = phase, position = new Vector2(600, 300), deltaPosition = new Vector2(dx, 0) });
        Host.Step(1f / 30f);
    }

    [Fact]
    public void GarageCameraOrbitsTheCarOnADragAndSpringsBackToItsLimit()
    {
        var car = new GameObject("GarageCar").transform;
        var cam = new GameObject("GarageCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        var orbit = cam.AddComponent<cameraOrbitGarage>();
        orbit.target = car;
        orbit.podiumCircle = new GameObject("Podium");
        Host.Step(1f / 30f);

        Touch(TouchPhase.Began, 0);
        for (int i = 0; i < 60; i++)
            Touch(TouchPhase.Moved, 20);
        // After 60 moves of 20, x rests at 20, beyond the 10 it springs back to once the touch
        // ends.
        Assert.Equal(20f, orbit.x);
        Assert.NotEqual(0f, orbit.podiumCircle.transform.eulerAngles.y);

        // SetTouches with no arguments clears all touches, which counts as a release.
        Input.SetTouches();
        Frames(2f);
        Assert.Equal(10f, orbit.x, 2);
        Assert.Equal(10f, cam.transform.eulerAngles.y, 1);
        // The camera keeps the distance of 10 it started at from the car, which sits at the
        // origin.
        Assert.Equal(10f, (cam.transform.position - car.position).magnitude, 3);
        Assert.Equal(Quaternion.LookRotation(car.position - cam.transform.position).eulerAngles.y, cam.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void PanGlidesOnAfterReleaseAndComesToRest()
    {
        var cam = new GameObject("Camera").transform;
        var nav = new GameObject("Navigation").AddComponent<CameraPlainNavigation>();
        nav.mCamera = cam;
        Host.Step(1f / 30f);
        var drag = new UnityEngine.EventSystems.PointerEventData(null) { delta = new Vector2(100, 0) };
        nav.OnDrag(drag);
        nav.OnEndDrag(drag);
        float released = cam.position.x;
        Frames(1f);
        // The test expects a drag delta of +100 to carry the camera toward negative x, and the
        // glide to continue after OnEndDrag.
        Assert.True(cam.position.x < released);

        Frames(300f, 0.5f);
        float rest = cam.position.x;
        Frames(5f, 0.5f);
        // An unchanged position after further frames shows the glide comes to a full stop rather
        // than decaying forever.
        Assert.Equal(rest, cam.position.x);
    }

    [Fact]
    public void IntroFlightVisitsEachCameraThenFliesBackToTheSavedView()
    {
        var from = new GameObject("Main").AddComponent<Camera>();
        from.fieldOfView = 60;
        var stops = new Camera[2];
        for (int i = 0; i < 2; i++)
        {
            stops[i] = new GameObject("Stop" + i).AddComponent<Camera>();
            stops[i].transform.position = new Vector3(i + 1, 2, 3);
            stops[i].fieldOfView = 30 + i * 10;
        }
        var fly = new GameObject("Fly").AddComponent<AnimateCameraTo>();
        fly.cameraFrom = from;
        fly.cameraTo = stops;
        int done = 0;
        fly.onComplete.AddListener(() => done++);

        Frames(1.2f);
        Assert.Equal(0, done);
        // Both stops have y = 2, so y has already arrived, while x between 1 and 1.5 lies partway
        // from the first stop toward the second.
        Assert.Equal(2f, from.transform.position.y, 3);
        Assert.InRange(from.transform.position.x, 1f, 1.5f);
        Frames(1f);
        Assert.Equal(1, done);
        Assert.Equal(stops[1].transform.position, from.transform.position);
        // 40 is the second stop's field of view, 30 + 1*10.
        Assert.Equal(40f, from.fieldOfView, 2);

        fly.getCameraBack();
        Frames(1.1f);
        Assert.Equal(Vector3.zero, from.transform.position);
        Assert.Equal(60f, from.fieldOfView, 2);
        Assert.False(fly.freezed);
        // The return flight ends unfrozen and does not fire onComplete a second time.
        Assert.Equal(1, done);
    }
}
