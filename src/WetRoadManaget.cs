/*
 * Loops wetCurve over the time of its last key. Each frame the sampled power is written into every
 * material's wet, sky and reflection floats. The reflection camera is switched off while power is
 * above 0.9.
 */
using UnityEngine;

public class WetRoadManaget : MonoBehaviour
{
	public ReflectionFx fxCamera;
	public AnimationCurve wetCurve;
	public Material[ ] mats;
	float time;
	void Start() {
	}

	void Update () {
		time +=Time.deltaTime;
		if( time >= wetCurve.keys[wetCurve.keys.Length-1].time )
			time = 0f;

		float power = wetCurve.Evaluate( time );
		if( power > 0.9f )
			fxCamera.isActive = false;
		else
			fxCamera.isActive = true;

		for( int f = 0; f < mats.Length; f++ )
		{
			// For example, power 0.5 gives wet 0.7 and sky and reflection 0.25 each.
			mats[ f ].SetFloat( "_WetPower", Mathf.Clamp01( 0.2f + power ) );
			mats[ f ].SetFloat( "_Sky_power", (1f-power)/2f );
			mats[ f ].SetFloat( "_ReflAmount", (1f-power)/2f );
		}
	}
}
