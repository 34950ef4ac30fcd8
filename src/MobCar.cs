/*
 * Drives a traffic car along a Bezier spline by moving a hidden kinematic target that the car's
 * HingeJoint is tied to, so physics pulls the body after it. init creates that target and joint
 * when none exists; reposition or RestoreData then builds a forward or reverse spline iterator,
 * and FixedUpdate advances it by m_speed each step through Iterate. When the iterator runs out,
 * the car leaves the window around the player's carDistance, or a car with isAlive false drops out
 * of the main camera's view, endReaches destroys the target and hands the car to the
 * TrafficGenerator. StoreData and RestoreData save and reapply the spline offset and pose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MobCar : MonoBehaviour
{

	public float m_speed = 20;
	public BezierSplineComponent m_spline;
	/// <summary>
	/// Set by reposition and read by RestoreData to choose the reverse iterator again.
	/// </summary>
	[HideInInspector]
	public bool isreversed;
	/// <summary>
	/// Kinematic body the HingeJoint connects to; null means the car is off its spline, and
	/// FixedUpdate and Iterate then do nothing.
	/// </summary>
	[HideInInspector]
	public Transform target;
	/// <summary>
	/// Reset to zero by init and increased by m_speed times the frame delta in FixedUpdate.
	/// </summary>
	[HideInInspector]
	public float distance;
	[HideInInspector]
	public Vector3 targetDirection;
	/// <summary>
	/// Car position recorded at the end of each Iterate call.
	/// </summary>
	[HideInInspector]
	public Vector3 lastPosition;
	/// <summary>
	/// Offset most recently passed to reposition.
	/// </summary>
	public float startedOffset;
	/// <summary>
	/// storedOffset, storedPosition and storedRotation are written by StoreData and read back by
	/// RestoreData.
	/// </summary>
	public float storedOffset;
	public Vector3 storedPosition;
	public Quaternion storedRotation;
	private HingeJoint joint;
	public Transform CoM;
	public bool isVisible;
	public bool nearMissed, nearMissCondidate;
	/// <summary>
	/// While true, checkInvisible skips the camera test; only a car with isAlive false is removed
	/// for being off screen.
	/// </summary>
	public bool isAlive = true;
	public TrafficTrack myTrack;
	public mobCarVisuals visuals;
	/// <summary>
	/// Accumulated in Iterate and reset to zero by reposition.
	/// </summary>
	private float time;
	private TrafficGenerator genetator;
	public float currentOffset;
	/// <summary>
	/// Walks the spline; null until reposition or RestoreData creates it.
	/// </summary>
	private BaseSpline.SplineIterator m_iter;

	/// <summary>
	/// Starts from everything on, then switches off by weather. SUN_DRY and SUN_RAIN lose all flares
	/// and the beam, and reflectionLOD stays only in SUN_RAIN. Other weather keeps front lights
	/// when reversed and back lights otherwise.
	/// </summary>
	public void setupVisuals(GamePlayManager.EnvironmentSitation env, bool reversed)
	{
		ResetVisuals ();
		if ((env == GamePlayManager.EnvironmentSitation.SUN_DRY || env == GamePlayManager.EnvironmentSitation.SUN_RAIN))
		{
			for (int i=0; i<visuals.backFlares.Length; i++)
			{
				visuals.backFlares[i].SetActive(false);
			}
			
			for(int j=0; j<visuals.backFlaresReflections.Length; j++)
			{
				visuals.backFlaresReflections[j].SetActive(false);
			}
			
			for (int i=0; i<visuals.frontFlares.Length; i++)
			{
				visuals.frontFlares[i].SetActive(false);
			}
			
			for(int j=0; j<visuals.frontFlaresReflections.Length; j++)
			{
				visuals.frontFlaresReflections[j].SetActive(false);
			}

			visuals.lightBeam.SetActive(false);

			if(env == GamePlayManager.EnvironmentSitation.SUN_DRY)
			{
				visuals.reflectionLOD.SetActive(false);
			}
			else
			{
				visuals.reflectionLOD.SetActive(true);
			}
		}
		else
		{
			visuals.reflectionLOD.SetActive(false);
			if(reversed==true)
			{
				for(int i=0;i<visuals.backFlares.Length;i++)
				{
					visuals.backFlares[i].SetActive(false);
				}
				
				for(int j=0;j<visuals.backFlaresReflections.Length;j++)
				{
					visuals.backFlaresReflections[j].SetActive(false);
				}
			}
			else
			{
				for(int i=0;i<visuals.frontFlares.Length;i++)
				{
					visuals.frontFlares[i].SetActive(false);
				}

				for(int j=0;j<visuals.frontFlaresReflections.Length;j++)
				{
					visuals.frontFlaresReflections[j].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Reactivates every flare, flare reflection, the light beam and reflectionLOD, which
	/// setupVisuals uses as its starting state.
	/// </summary>
	public void ResetVisuals()
	{
		for(int i=0;i<visuals.backFlares.Length;i++)
		{
			visuals.backFlares[i].SetActive(true);
		}
		
		for(int j=0;j<visuals.backFlaresReflections.Length;j++)
		{
			visuals.backFlaresReflections[j].SetActive(true);
		}
		
		for(int i=0;i<visuals.frontFlares.Length;i++)
		{
			visuals.frontFlares[i].SetActive(true);
		}
		
		for(int j=0;j<visuals.frontFlaresReflections.Length;j++)
		{
			visuals.frontFlaresReflections[j].SetActive(true);
		}

		visuals.lightBeam.SetActive(true);
		
		visuals.reflectionLOD.SetActive(true);
	}
	
	/// <summary>
	/// Switches off flares, their reflections and the beam, but leaves reflectionLOD as it is.
	/// </summary>
	public void disableLight()
	{
		for(int i=0;i<visuals.backFlares.Length;i++)
		{
			visuals.backFlares[i].SetActive(false);
		}
		
		for(int i=0;i<visuals.frontFlares.Length;i++)
		{
			visuals.frontFlares[i].SetActive(false);
		}
		
		for(int j=0;j<visuals.backFlaresReflections.Length;j++)
		{
			visuals.backFlaresReflections[j].SetActive(false);
		}
		
		for(int j=0;j<visuals.frontFlaresReflections.Length;j++)
		{
			visuals.frontFlaresReflections[j].SetActive(false);
		}

		visuals.lightBeam.SetActive(false);
	}
		
	/// <summary>
	/// Running init in Awake makes the target, so reposition no longer returns early.
	/// </summary>
	void Awake()
	{
		init();
	}

	void Start()
	{
		genetator = InstancePool.Get<TrafficGenerator>();
	}

	[ContextMenu("reinit")]
	public void init()
	{
		enabled = true;
		isAlive = true;
		if (target == null)
		{
			target = new GameObject().transform;
			target.name = "" + name + "_target";
			target.parent = transform.parent;
			target.hideFlags = HideFlags.HideAndDontSave;
			Destroy(target.gameObject.GetComponent<BoxCollider>());
			// A kinematic Rigidbody lets the joint connect to the target while Iterate moves it
			// directly.
			target.gameObject.AddComponent<Rigidbody>();
			target.rigidbody.isKinematic = true;
			joint = GetComponent<HingeJoint>();
			if (joint == null)
			{
				joint = gameObject.AddComponent<HingeJoint>();
				joint.anchor = new Vector3(0,0.4f,3.29f);
				joint.axis = new Vector3(0,1,0);
			}
			target.transform.position = joint.anchor;
			joint.connectedBody = target.rigidbody;
		}
		distance = 0;
		genetator = InstancePool.Get<TrafficGenerator>();
		// Angular drag of 180 damps rotation for the first second; disableAngularDrag then drops
		// it to 0.1.
		rigidbody.angularDrag = 180;
		nearMissCondidate = false;
		nearMissed = false;

		if (CoM != null)
		{
			rigidbody.centerOfMass = CoM.localPosition;
		}
		// Started by name, so the string has to match the coroutine method's name.
		StartCoroutine("disableAngularDrag");
	}

	IEnumerator disableAngularDrag()
	{
		yield return new WaitForSeconds(1);
		rigidbody.angularDrag = 0.1f;
	}

	/// <summary>
	/// Needs m_iter, so it only works after reposition or RestoreData has built one.
	/// </summary>
	public void StoreData()
	{
		storedOffset = m_iter.GetOffset();
		storedPosition = transform.position;
		storedRotation = transform.rotation;

	}
	/// <summary>
	/// Rebuilds the iterator on myTrack's spline at storedOffset, moves the target with one Iterate
	/// step, then puts the car back at its stored pose rather than on the target.
	/// </summary>
	public void RestoreData()
	{
		if (isreversed)
		{
			m_iter = myTrack.spline.Spline.GetReverseIterator();
		}
		else
		{
			m_iter = myTrack.spline.Spline.GetIterator();
		}
		m_iter.SetTransform(myTrack.spline.transform);
		m_iter.SetOffset(storedOffset);
		// Iterate advances by m_speed times the delta, so the iterator ends one step past
		// storedOffset, e.g. 20 * 0.02 = 0.4 units at the default speed and a 0.02 s step.
		Iterate();
		if (m_iter == null)
		{
			Debug.Break();
		}
		
		transform.position = storedPosition;
		transform.rotation = storedRotation;
	}

	/// <summary>
	/// Does nothing until init has made the target; otherwise places the car at offset along
	/// spline, forward or reversed.
	/// </summary>
	public void reposition(BezierSplineComponent spline, float offset, bool reversed = false)
	{
		if (target == null)
		{
			return;
		}
		
		startedOffset = offset;
		time = 0;
		if (reversed)
		{
			m_iter = spline.Spline.GetReverseIterator();
		}
		else
		{
			m_iter = spline.Spline.GetIterator();
		}
		isreversed = reversed;
		m_iter.SetTransform(spline.transform);
		m_iter.SetOffset(offset);
		// One Iterate call moves the target to the new spot so the car can snap to its position
		// and heading below.
		Iterate();
		if (m_iter == null)
		{
			Debug.Break();
		}

		if (target == null)
		{
			Debug.LogWarning("target null " + name);
		}
		if (target != null)
		{
			transform.position = target.transform.position;
		}
		if (joint != null && target != null)
		{
			transform.rotation = target.rotation;
		}
	}

	/// <summary>
	/// Current distance along the spline as the iterator reports it.
	/// </summary>
	public float getOffset()
	{
		return m_iter.GetOffset();
	}

	void FixedUpdate()
	{
		// Runs before the target check so a car with isAlive false is still tested; if endReaches
		// fires, target becomes null and the rest of this step is skipped.
		checkInvisible();

		if (target == null)
		{
			return;
		}
		Iterate ();
		// target is checked again because Iterate may already have despawned the car.
		if (target != null && PlayerControl.instance != null)
		{
			float d = PlayerControl.instance.carDistance;
			// The window is uneven around the player: with carDistance 1000 the car stays only
			// while its offset is between 850 and 1360.
			if (getOffset() < (d - 150) || getOffset() > (d + 360))
			{
				endReaches();
			}
		}
		distance += m_speed * Time.deltaTime;
		currentOffset = getOffset();
	}

	/// <summary>
	/// Advances the iterator by m_speed times the delta; a true result means the spline ran out and
	/// the car is despawned, otherwise the target takes the new point and faces along the tangent.
	/// </summary>
	void Iterate()
	{
		if (target == null)
		{
			return;
		}
		// An inactive car does not advance, and lastPosition is not updated.
		if (!gameObject.activeSelf)
		{
			return;
		}
		if (m_iter != null)
		{
			time += Time.deltaTime;
			if (m_iter.Iterate(m_speed * Time.deltaTime))
			{
				endReaches();
				return;
			}
			if (target != null)
			{
				target.position = m_iter.GetPosition();
				target.rotation = Quaternion.LookRotation(m_iter.GetTangent(), Vector3.up);
			}
		}
		lastPosition = transform.position;
	}

	/// <summary>
	/// Destroys the target so that a null target marks the car as off-track, then passes it to the
	/// generator's DespawnEnd.
	/// </summary>
	void endReaches()
	{
		if (target != null && target.gameObject != null)
		{
			Destroy(target.gameObject);
		}
		target = null;
		genetator.DespawnEnd(this);
	}

	void checkDirection()
	{
		if (!isAlive)
		{
			return;
		}
		if (Vector3.Dot(targetDirection, transform.forward) > - 0.9)
		{
			transform.LookAt(transform.position + targetDirection * 3);
		}
	}

	/// <summary>
	/// Only cars with isAlive false are tested; live cars leave through the offset window or the
	/// spline end instead.
	/// </summary>
	void checkInvisible()
	{
		if (isAlive)
		{
			return;
		}
		isVisible = IsVisibleFrom(renderer, Camera.main);
		if (!isVisible)
		{
			endReaches();
		}
	}

	public bool IsVisibleFrom(Renderer renderer, Camera camera) 
	{
		// With no main camera the car counts as visible, so it is never despawned here.
		if (camera == null)
		{
			return true;
		}
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes (camera);
		// Tests the renderer's bounding box against the frustum planes, so a box partly inside
		// counts as visible and occlusion is ignored.
		return GeometryUtility.TestPlanesAABB (planes, renderer.bounds);
	}
}
