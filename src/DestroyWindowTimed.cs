/*
 * Hides the canvas and stops its raycasts at once, then destroys the whole object after time
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DestroyWindowTimed : MonoBehaviour
{
    public Canvas canvas;
    public GraphicRaycaster raycaster;
    public float time = 1f;

    IEnumerator Start()
    {
        canvas.enabled = false;
        raycaster.enabled = false;

        yield return new WaitForSeconds(time);

        Destroy(gameObject);
    }
}
