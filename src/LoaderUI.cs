/*
 * Animates a loading spinner. The Image fill drains to 0 and refills to 1 in an endless chain of
 * tweens, each lasting cycleDuration, while Update spins the object around rotationAxis.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoaderUI : MonoBehaviour
{
    private Image graphics;
    public Vector3 rotationAxis;
    public float cycleDuration = 1.5f;

    // Use this for initialization
    private void Awake()
    {
        graphics = gameObject.GetComponent<Image>();
        // Starts at false so that the flip in CircleOn makes the first drain run clockwise.
        graphics.fillClockwise = false;
        CircleOn();
    }

    private void CircleOn()
    {
        graphics.fillClockwise = !graphics.fillClockwise;
        graphics.DOFillAmount(0f, cycleDuration).SetEase(Ease.Linear).OnComplete(CircleOff);
    }

    private void CircleOff()
    {
        graphics.fillClockwise = !graphics.fillClockwise;
        graphics.DOFillAmount(1f, cycleDuration).SetEase(Ease.Linear).OnComplete(CircleOn);
    }

    // Update is called once per frame
    private void Update()
    {
        transform.Rotate(rotationAxis * Time.deltaTime);
    }
}
