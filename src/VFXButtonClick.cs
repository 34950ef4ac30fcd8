/*
 * Receives press messages without acting on them.
 */
using UnityEngine;

public class VFXButtonClick : MonoBehaviour 
{
	public ParticleSystem effect;

    void OnPress(bool press)
    {
        // do nothing	
        if (press)
        {
        }
    }

}
