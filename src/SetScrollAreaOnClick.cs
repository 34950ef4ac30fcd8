/*
 * Exposes a click-bindable method that takes a CenteringScroll and whose body does nothing.
 */
using UnityEngine;

public class SetScrollAreaOnClick : MonoBehaviour {
    public void SetScroollArea(CenteringScroll scrollarea)
    {
    }
}
