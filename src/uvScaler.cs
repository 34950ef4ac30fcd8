using UnityEngine;

public class uvScaler : MonoBehaviour {
	public AnimationCurve curve;
	private float timer;
	private float time;
	// Use this for initialization
	void Start () {
		time = curve.keys[curve.length-1].time;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		if (timer>time){
			timer=0;
		}
		float val = curve.Evaluate(timer);
		// The offset keeps the scaled texture centred: val 0.5 gives scale 0.5 and offset 0.25.
		renderer.material.mainTextureOffset = new Vector2((1 - val) / 2, (1 - val) / 2);
		renderer.material.mainTextureScale = new Vector2(val,val);
	}
}
