/*
 * Plays a DOTween local jump that lands back where it started. Calling JumpOne again kills the
 * running jump and snaps back to the position recorded on the first call, so repeated calls do not
 * drift.
 */
using UnityEngine;
using DG.Tweening;

public class UI_Jump : MonoBehaviour {

    public float delay;
    public float time = 0.7f;
    public float power = 15;
    public int num = 1;
    public Ease easing = Ease.OutBounce;

    private Sequence seq;

    private Vector3 initialPos;

    public void JumpOne()
    {
        if (seq != null)
        {
            seq.Kill();
            this.transform.localPosition = initialPos;
        } else { 
            // Only the first call records the resting position; later calls reuse it.
            initialPos = this.transform.localPosition;
        }
        // The jump ends at the current local position. power is the jump height, num is the number
        // of bounces and time is the total duration.
        seq = transform.DOLocalJump(transform.localPosition, power, num, time).SetEase(easing).
            SetDelay(delay);
    }
}
