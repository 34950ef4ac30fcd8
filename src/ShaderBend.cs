/*
 * Pushes bend parameters into global shader floats, so every material reading LB_XBend, LB_YBend,
 * LB_Offset or LB_Bias follows them; bend values are divided by 1000 and the offset is clamped to
 * 0..1000.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShaderBend : MonoBehaviour {
	public float x;
	public float y;
	public float offset;
	public float bias;

	void Start () {
	}

	public void SetOffset( float value){
        Shader.SetGlobalFloat("LB_Offset", Mathf.Clamp( value, 0, 1000));
	}
    
    public void SetX( float value){
        x = value;
        Shader.SetGlobalFloat("LB_XBend", value/1000);
	}

    public float IncX(float delta)
    {
        // Grows the magnitude while keeping the sign: x = -200 with delta 50 gives -250, which is
        // sent to the shader as -0.25.
        x = Mathf.Sign(x) * (Mathf.Abs(x) + delta);
        Shader.SetGlobalFloat("LB_XBend", x / 1000);
        return x;
    }
    
    public void SetY( float value){
        Shader.SetGlobalFloat("LB_YBend", value/1000);
	}
    
    private void UpdateAll(){
        Shader.SetGlobalFloat("LB_XBend", x/1000);
        Shader.SetGlobalFloat("LB_YBend", y/1000); 
        Shader.SetGlobalFloat("LB_Offset", Mathf.Clamp( offset, 0, 1000));
        Shader.SetGlobalFloat("LB_Bias", bias); 
    }
}
