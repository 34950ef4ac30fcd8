/*
 * Blurs a camera's image by downsampling it to quarter size and then running repeated four-tap
 * blits. With realTimeEffect set, every frame is replaced by its blur. Otherwise BlurBackground
 * enables the component and requests one capture. The next OnRenderImage blurs that frame into
 * accumulatedTexture, shows it on the dst RawImage, passes the frame through unchanged and
 * disables the component again. deBlur releases the capture and hides dst.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Image Effects/Blur/Blur")]
[ExecuteInEditMode]
public class BlurEffect : MonoBehaviour
{
	public Shader blurShader;
	private RenderTexture accumulatedTexture;

	public bool shouldCapture = false;
	public bool realTimeEffect = false;
	public bool staticEffect = false;

	public RawImage dst;

	/// <summary>
	/// Static, so all BlurEffects share one material built from the first blurShader seen.
	/// OnDisable destroys it, and the getter builds it again when it is next needed.
	/// </summary>
	private static Material m_Material = null;
	protected Material material
	{
		get
		{
			if (m_Material == null)
			{
				m_Material = new Material(blurShader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}

	public int iterations = 3;

	public float blurSpread = 0.6f;

	protected void OnDisable()
	{
		if (m_Material)
		{
			DestroyImmediate(m_Material);
		}
	}

	void OnDestroy()
	{
		deBlur();
	}

	protected void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}

		// Reading material here builds the shared material at start.
		if (!blurShader || !material.shader.isSupported)
		{
			enabled = false;
			return;
		}
	}


	public void FourTapCone(RenderTexture source, RenderTexture dest, int iteration)
	{
		// The offset widens with each pass. With blurSpread 0.6, passes 0, 1 and 2 use offsets
		// 0.5, 1.1 and 1.7.
		float off = 0.5f + iteration * blurSpread;
		Graphics.BlitMultiTap(source, dest, material,
			new Vector2(-off, -off),
			new Vector2(-off, off),
			new Vector2(off, off),
			new Vector2(off, -off)
		);
	}

	private void DownSample4x(RenderTexture source, RenderTexture dest)
	{
		float off = 1.0f;
		Graphics.BlitMultiTap(source, dest, material,
			new Vector2(-off, -off),
			new Vector2(-off, off),
			new Vector2(off, off),
			new Vector2(off, -off)
		);
	}
		
	public void BlurBackground()
	{
		// The actual capture happens in OnRenderImage on the next rendered frame.
		enabled = true;
		staticEffect = true;
		shouldCapture = true;
	}

	public void deBlur()
	{
		enabled = false;
		shouldCapture = false;
		if (accumulatedTexture != null)
		{
			RenderTexture.ReleaseTemporary(accumulatedTexture);
			accumulatedTexture = null;
		}
		if (dst != null)
		{
			dst.texture = null;
			dst.enabled = false;
		}
	}

	private RenderTexture BlurOnce(RenderTexture source)
	{
		// This is integer division, so a 1920x1080 source gives a 480x270 buffer.
		var rtW = source.width / 4;
		var rtH = source.height / 4;
		RenderTexture buffer = RenderTexture.GetTemporary(rtW, rtH, 0, RenderTextureFormat.Default);

		DownSample4x(source, buffer);

		// Each pass blits into a fresh temporary and releases the previous one. Only the returned
		// buffer is still held, and the caller must release it.
		for (var i = 0; i < iterations; i++)
		{
			var buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0, RenderTextureFormat.Default);
			FourTapCone(buffer, buffer2, i);
			RenderTexture.ReleaseTemporary(buffer);
			buffer = buffer2;
		}

		return buffer;
	}

	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		RenderTexture buffer = null;
		if(realTimeEffect)
		{
			buffer = BlurOnce(source);
			Graphics.Blit(buffer, destination);	
			RenderTexture.ReleaseTemporary(buffer);
			return;
		}
			
		if(shouldCapture)
		{
			shouldCapture = false;
			// Kept until deBlur or the next capture releases it, including on destroy.
			if (accumulatedTexture != null)
				RenderTexture.ReleaseTemporary(accumulatedTexture);
			accumulatedTexture = BlurOnce(source);
		}
		// The camera's own image still reaches the screen; the blur is shown through dst.
		Graphics.Blit(source, destination);

		dst.texture = accumulatedTexture;
		dst.enabled = true;

		ObreDor.UI.AlphaCanvasAppear alpha = dst.GetComponent<ObreDor.UI.AlphaCanvasAppear>();
		if(alpha)
			alpha.Play(0f);

		// Disabling the component stops OnRenderImage until BlurBackground enables it again.
		enabled = false;
	}
}
