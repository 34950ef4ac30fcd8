/*
 * Holds inspector-assigned references to a TextMeshPro label, an AlphaTextAppear effect and an
 * Animation, with no behavior of its own.
 */
using UnityEngine;
using TMPro;

public class LabelProvider : MonoBehaviour
{
    public TextMeshProUGUI label;

    public ObreDor.UI.AlphaTextAppear effect;

    public Animation anim;

}
