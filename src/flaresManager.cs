/*
 * Scales a lens flare by how directly its forward axis points at the main camera, and draws editor
 * gizmos for its cone. Update takes the dot product of forward and the direction to the camera,
 * clamps it between angle_cone and lightSpot each divided by PI/2, and maps that range linearly
 * onto 0..maxBrightness, which sets the flare's colour, brightness and enabled state.
 * ExecuteInEditMode makes this run in the editor too, and the gizmo pass keeps angle_cone and
 * lightSpot consistent with each other.
 */
using UnityEngine;

[ExecuteInEditMode]
	public class flaresManager : MonoBehaviour
	{
		protected LensFlare flare;
		public float maxBrightness;
		/// <summary>
		/// Last computed brightness; setActBrightness can change it, but Update overwrites it every
		/// frame.
		/// </summary>
		private float actualBrightness;
		/// <summary>
		/// Angle in radians; Update clamps it to 0..PI/2.
		/// </summary>
		public float angle_cone;
		public float lightSpot;
		public Color mColor = Color.white;
		public bool persistentHandlesDraw;
		protected Vector3 cam_dir;

		// Use this for initialization
		void Start ()
		{
			flare = GetComponent<LensFlare> ();
			if (flare == null)
			{
				return;
			}

		}

		public float getActBrightness()
		{
			return actualBrightness;
		}

		public void setActBrightness(float f)
		{
			actualBrightness = f;
		}


		void OnDrawGizmos ()
		{
			if(persistentHandlesDraw)
			{
				OnDrawGizmosSelected ();
			}
		}


		void OnDrawGizmosSelected ()
		{

			// Keeps angle_cone within 0..lightSpot and lightSpot within angle_cone..PI/2.
			if (angle_cone < 0f)
			{
				angle_cone = 0f;
			}
			else if (angle_cone > lightSpot)
			{
				angle_cone = lightSpot;
			}
		
			if (lightSpot < angle_cone)
			{
				lightSpot = angle_cone;
			}
			else if (lightSpot > Mathf.PI/2)
			{
				lightSpot = Mathf.PI/2;
			}



			Gizmos.color = Color.blue;	
			Gizmos.DrawLine(transform.position, transform.position+transform.forward);	

			// Cyan lines mark the angle_cone bound and magenta lines the lightSpot bound.
			Gizmos.color = Color.cyan;	
			Gizmos.DrawLine(transform.position, transform.position+transform.forward*Mathf.Sin(angle_cone)+transform.right*Mathf.Cos(angle_cone));	
			Gizmos.DrawLine(transform.position, transform.position+transform.forward*Mathf.Sin(angle_cone)-transform.right*Mathf.Cos(angle_cone));

			Gizmos.color = Color.magenta;	
			Gizmos.DrawLine(transform.position, transform.position+transform.forward*Mathf.Sin(lightSpot)+transform.right*Mathf.Cos(lightSpot));	
			Gizmos.DrawLine(transform.position, transform.position+transform.forward*Mathf.Sin(lightSpot)-transform.right*Mathf.Cos(lightSpot));
		}

		void Update ()
		{

			if (angle_cone < 0f)
			{
				angle_cone = 0f;
			}
			else if (angle_cone > Mathf.PI/2)
			{
				angle_cone = Mathf.PI/2;
			}

			if (flare == null)
			{
				return;
			}

			Vector3 objDir = transform.forward;

			Camera cam = Camera.main;
			if (cam == null)
			{
				// Without a main camera the flare goes black at zero brightness and an error is
				// logged every frame.
				flare.color = new Color (0f, 0f, 0f);
				flare.brightness = 0f;
				Debug.LogError("camera is null");

				return;
			}
			cam_dir = Vector3.Normalize (cam.transform.position - transform.position);
			objDir = Vector3.Normalize (objDir);
			float alpha = Vector3.Dot (cam_dir, objDir);




			float toDivideRad = (Mathf.PI/2);
			float raw_alphaValue = alpha - (angle_cone/toDivideRad);
			if(raw_alphaValue<0)
			{
				raw_alphaValue=0;
			}

			// Example: angle_cone PI/4 (0.5), lightSpot PI/2 (1), maxBrightness 2, alpha 0.8 gives
			// (0.8-0.5)/0.5 = 0.6, brightness 1.2.
			alpha = Mathf.Clamp(alpha, (angle_cone/toDivideRad), (lightSpot/toDivideRad));

			float alphaC = Mathf.Abs(lightSpot/toDivideRad - angle_cone/toDivideRad);
			alpha = (alpha - (angle_cone/toDivideRad)) / alphaC;
			raw_alphaValue = alpha;

			float alphaValue = raw_alphaValue*maxBrightness;
			actualBrightness = alphaValue;

			// The flare is switched off when the camera sits at or beyond the angle_cone bound,
			// since brightness is then zero, and back on once it rises.
			if (actualBrightness <= 0f && flare.enabled)
			{
				flare.enabled = false;
			}
			else if (actualBrightness > 0f && !flare.enabled)
			{
				flare.enabled = true;
			}
			// mColor tints the grey level, so brightness and colour fade together.
			flare.color = (new Color (alphaValue, alphaValue, alphaValue)) * mColor;
			flare.brightness = alphaValue;


		}
	}
