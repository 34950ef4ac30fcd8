using UnityEngine;

public class mirrorDistortion : MonoBehaviour {
	public AnimationCurve curve;
	public float delay;
	private float timer;
	private float time;
	// Use this for initialization
	void Start () {
		// Each cycle lasts the last key's time plus delay. During the delay the curve is evaluated
		// past its last key.
		time = curve.keys[curve.length-1].time;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		if (timer>time+delay){
			timer=0;
		}
		float val = curve.Evaluate(timer);
		renderer.material.SetFloat("_NomralMix",val);  
	}
}
