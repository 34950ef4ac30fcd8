/*
 * Orbits the garage camera around a target with single-touch drags, smoothing the angles with
 * SmoothDamp and tweening them back inside their limits after release. The base class also spins a
 * podium with a decaying drag velocity, and it makes the garage car's wheels hop when that
 * velocity changes sharply. The _360 subclass lets yaw run freely and keeps only the pitch bounds.
 * It feeds yaw to a view target controller instead of spinning the podium. Each new touch rereads
 * the current transform angles, so dragging continues from where the camera is.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Spine.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using ObreDor.UI;

public class cameraOrbitGarage : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float xSpeed = 1f;
    public float ySpeed = 1f;
    /// <summary>
    /// Limits are offsets from the start angles. A drag may overshoot to twice the max limits, and
    /// to half the min limit for pitch, before springing back.
    /// </summary>
    public float yMinLimit = 10f;
    public float yMaxLimit = 10f;
    public float xMinLimit = 10f;
    public float xMaxLimit = 10f;
    public float smoothTime = 0.3f;
    /// <summary>
    /// x is yaw and y is pitch in degrees; the camera follows them through xSmooth and ySmooth.
    /// </summary>
    public float x = 0.0f;
    public float y = 0.0f;

    public Rect touchZoneClamp;

    protected float xSmooth;
    protected float ySmooth;
    protected float xVelocity;
    protected float yVelocity;

    protected Vector3 posSmooth = Vector3.zero;
    protected Vector3 posVelocity = Vector3.zero;

    protected bool started;

    /// <summary>
    /// Podium spin per frame, built up from horizontal drags and cut by 3% each frame.
    /// </summary>
    protected float rotateVelocity;

    protected float initX;
    protected float initY;

    protected Tweener xTweener;
    protected Tweener yTweener;

    public GameObject podiumCircle;

    protected float lastVelocity;

    /// <summary>
    /// True while a wheel hop runs, so no new hop starts until it ends.
    /// </summary>
    protected bool jumped;

    void Start()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        initX = x;
        initY = y;
        initCLick();
    }

    /// <summary>
    /// The base version accepts every touch position; the subclass rejects touches over UI.
    /// </summary>
    public virtual bool IsWrongZone(Vector2 position)
    {
        return false;
    }

    public virtual void LateUpdate()
    {
        if (target)
        {
            // A new touch cancels any spring-back tween and resyncs the angles from the current
            // transform.
            if (TouchInput.isTouchDown())
            {
                if (xTweener != null)
                {
                    clearXTweener();
                }
                if (yTweener != null)
                {
                    clearYTweener();
                }
                initCLick();
            }

            if (!started) return;

            // Exactly one touch orbits; with no touches or with two or more, the spring-back
            // branch runs.
            if (TouchInput.touchCount > 0 && TouchInput.touchCount < 2)
            {
                var position = TouchInput.touches[0].position;
                if (!IsWrongZone(position))
                {
                    Vector2 delta = TouchInput.touches[0].deltaPosition;
                    // Drag pixels scale by speed times 0.02, so a 50 px swipe at xSpeed 1 turns 1
                    // degree.
                    x += delta.x*xSpeed*0.02f;
                    y -= delta.y*ySpeed*0.02f;

                    rotateVelocity += delta.x * Time.deltaTime;

                    // Overshoot bounds during a drag: with initY 20, yMinLimit 10 and yMaxLimit
                    // 10, pitch may range from 15 to 40.
                    y = Mathf.Clamp(y, initY - yMinLimit / 2.0f, initY + yMaxLimit * 2f);
                    x = Mathf.Clamp(x, initX - xMinLimit*2f, initX + xMaxLimit *2f);
                }
            }
            else
            {
                // After release, angles beyond the plain limits spring back to them over 0.7 s; a
                // tween already in flight is not restarted.
                if (xTweener == null)
                {
                    if (x < initX - xMinLimit)
                    {
                        xTweener = HOTween.To(this, 0.7f,
                            new TweenParms().Prop("x", initX - xMinLimit).OnComplete(clearXTweener));
                    }
                    else
                    {
                        if (x > initX + xMaxLimit)
                        {
                            xTweener = HOTween.To(this, 0.7f,
                                new TweenParms().Prop("x", initX + xMaxLimit).OnComplete(clearXTweener));
                        }
                    }
                }

                if (yTweener == null)
                {
                    if (y < initY - yMinLimit)
                    {
                        yTweener = HOTween.To(this, 0.7f,
                            new TweenParms().Prop("y", initY - yMinLimit).OnComplete(clearYTweener));
                    }
                    else
                    {
                        if (y > initY + yMaxLimit)
                        {
                            yTweener = HOTween.To(this, 0.7f,
                                new TweenParms().Prop("y", initY + yMaxLimit).OnComplete(clearYTweener));
                        }
                    }
                }
            }

            // A frame-to-frame spin change above 1.5 starts a hop: a positive change hops the
            // right wheels, a negative one the left.
            float deltaVelocity = rotateVelocity - lastVelocity;

            if (!jumped && Mathf.Abs(deltaVelocity) > 1.5f)
            {
                if (deltaVelocity > 0)
                {
                    StartCoroutine(JumpRight(deltaVelocity));
                }
                else
                {
                    StartCoroutine(JumpLeft(deltaVelocity));
                }
            }

            // The podium turns against the drag, and the 0.97 factor leaves about 5% of the spin
            // after 100 frames (0.97^100 ≈ 0.048).
            podiumCircle.transform.Rotate(0,-rotateVelocity,0);
            rotateVelocity *= 0.97f;

            xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);

            var rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

            posSmooth = target.position;

            transform.rotation = rotation;
            // Places the camera distance units behind the smoothed rotation, facing the target.
            transform.position = rotation*new Vector3(0.0f, 0.0f, -distance) + posSmooth;

            lastVelocity = rotateVelocity;
        }
    }

    [ContextMenu("jump")]
    public void Jump()
    {
        StartCoroutine(JumpRight(0f));
    }

    /// <summary>
    /// Drops both left wheel centres by the car's jumpStrength for 0.1 s, then restores them; this
    /// needs the controller's CarResources to be set.
    /// </summary>
    protected IEnumerator JumpLeft(float strength)
    {
        var car = GarageCarController.Instance.CarResources.GetComponent<CarControl>();
        car.leftWheels[0].center = Vector3.down * car.jumpStrength;
        car.leftWheels[1].center = Vector3.down * car.jumpStrength;
        jumped = true;
        yield return new WaitForSeconds(0.1f);
        car.leftWheels[0].center = Vector3.zero;
        car.leftWheels[1].center = Vector3.zero;
        jumped = false;
        yield return true;
    }

    /// <summary>
    /// Mirror of JumpLeft for the right wheels.
    /// </summary>
    protected IEnumerator JumpRight(float strength)
    {
        var car = GarageCarController.Instance.CarResources.GetComponent<CarControl>();
        car.rightWheels[0].center = Vector3.down * car.jumpStrength;
        car.rightWheels[1].center = Vector3.down * car.jumpStrength;
        jumped = true;
        yield return new WaitForSeconds(0.1f);
        car.rightWheels[0].center = Vector3.zero;
        car.rightWheels[1].center = Vector3.zero;
        jumped = false;
        yield return true;
    }

    /// <summary>
    /// Also used as the tween's OnComplete callback, so it can run for a tween that has just
    /// finished.
    /// </summary>
    public void clearXTweener()
    {
        if (xTweener != null)
        {
            xTweener.Kill();
        }
        xTweener = null;
    }

    public void clearYTweener()
    {
        if (yTweener != null)
        {
            yTweener.Kill();
        }
        yTweener = null;
    }

    /// <summary>
    /// Recomputes distance as the current camera-to-target gap, so the orbit radius follows
    /// wherever the camera sits.
    /// </summary>
    protected virtual void initCLick()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        xSmooth = x;
        ySmooth = y;
        distance = (transform.position - target.position).magnitude;
        started = true;
    }

    /// <summary>
    /// Wraps by one turn only: -400 becomes -40 before clamping, while 800 becomes 440 and stays
    /// out of range.
    /// </summary>
    protected static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;

        if (angle > 360f)
            angle -= 360f;

        return Mathf.Clamp(angle, min, max);
    }
}

/// <summary>
/// Free-yaw variant: only pitch is clamped and springs back, and yaw drives the view target instead
/// of the podium.
/// </summary>
public class cameraOrbitGarage_360 : cameraOrbitGarage
{
    ViewTargetController viewController;

    /// <summary>
    /// Unity calls this Start instead of the base one, so it repeats the base setup and caches
    /// ViewTargetController.instance.
    /// </summary>
    void Start()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        initX = x;
        initY = y;
        initCLick();
        viewController = ViewTargetController.instance;
    }

    public override bool IsWrongZone(Vector2 position)
    {
        // Touches are rejected while the pointer is over a UI object and a UI object holds
        // selection, or while the UI input locker is engaged.
        if (EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject != null)
        {
            return true;
        }
        if (UIInputLocker.isLocked())
        {
            return true;
        }
        return false;
    }

    public override void LateUpdate()
    {
        if (target)
        {
            if (TouchInput.isTouchDown())
            {
                if (xTweener != null)
                {
                    clearXTweener();
                }
                if (yTweener != null)
                {
                    clearYTweener();
                }
                initCLick();
            }

            if (!started)
                return;

            if (TouchInput.touchCount > 0 && TouchInput.touchCount < 2)
            {
                var position = TouchInput.touches[0].position;
                if (!IsWrongZone(position))
                {
                    Vector2 delta = TouchInput.touches[0].deltaPosition;
                    x += delta.x * xSpeed * 0.02f;
                    y -= delta.y * ySpeed * 0.02f;

                    rotateVelocity += delta.x*Time.deltaTime;

                    // Only pitch is clamped during a drag, so yaw can grow past 360.
                    y = Mathf.Clamp(y, initY - yMinLimit / 2.0f, initY + yMaxLimit * 2f);
                }
            }
            else
            {
                if (yTweener == null)
                {
                    if (y < initY - yMinLimit)
                    {
                        yTweener = HOTween.To(this, 0.7f,
                            new TweenParms().Prop("y", initY - yMinLimit).OnComplete(clearYTweener));
                    }
                    else
                    {
                        if (y > initY + yMaxLimit)
                        {
                            yTweener = HOTween.To(this, 0.7f,
                                new TweenParms().Prop("y", initY + yMaxLimit).OnComplete(clearYTweener));
                        }
                    }
                }
            }

            rotateVelocity*=0.97f;
            
            xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
            
            var rotation = Quaternion.Euler(ySmooth, xSmooth, 0);

            // Passes the smoothed yaw rescaled from the 0 to 360 range onto 0 to 1.
            viewController.SetPosition(GameSystem.mapRange(0, 360, 0, 1, xSmooth));

            posSmooth = target.position;
            
            transform.rotation = rotation;

            lastVelocity = rotateVelocity;
            
            transform.position = rotation * new Vector3(0.0f, 0.0f, -distance) + posSmooth;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Unlike the base, keeps the existing distance, so the orbit radius stays at the field's
    /// value.
    /// </summary>
    protected override void initCLick()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        xSmooth = x;
        ySmooth = y;
        started = true;
    }
}
