/*
 * A base MonoBehaviour that adds cached component accessors, which hide Unity's built-in shortcut
 * properties with `new`. It also provides parenting that can reset the local transform,
 * coroutine-based timing helpers, and an event raised on destroy. Each accessor calls GetComponent
 * only while its cache compares equal to null, which includes the case where the component is
 * missing. fixedTime and WaitForSecondsFixed share lastFixedTime and fixedTimeInited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonoBehaviourExt : MonoBehaviour
{
	/// <summary>
	/// State for fixedTime. When fixedTimeInited is false, the next read returns 0 and starts a new
	/// measurement.
	/// </summary>
	private bool fixedTimeInited = false;
	private float lastFixedTime = 0;
	
	
	private Rigidbody _rigidbody = null;
	private Light _light =  null;
	private Animation _animation = null;
	private ParticleSystem _particleSystem = null;
	private NetworkView _networkView = null;
	private AudioSource _audio = null;
	private GameObject _gameObject = null;
	private Transform _transform = null;
	private Camera _camera = null;
	private Collider _collider = null;
	private Renderer _renderer = null;

	public delegate void EventHandlerObject<T> (T sender) where T : MonoBehaviourExt;

	public virtual Bounds GetBoundsUnity()
	{
		return new Bounds();
	}
	
	public void SetParent(Transform parent, ParentType parentType = ParentType.Default)
	{
		transform.parent = parent;
		
		// Default is 0, so every reset applies. Each flag skips one reset: NoRotationAndPosition
		// (6) keeps position and rotation and resets only scale to one.
		if (parentType == ParentType.Default || (parentType & ParentType.NoPosition) == 0)
		{
			transform.localPosition = Vector3.zero;
		}
		if (parentType == ParentType.Default || (parentType & ParentType.NoRotation) == 0)
		{
			transform.localRotation = Quaternion.identity;
		}
		if (parentType == ParentType.Default || (parentType & ParentType.NoScale) == 0)
		{
			transform.localScale = Vector3.one;
		}
	}
	
	public float fixedTime
	{
		get
		{
			// Every read has a side effect: it returns the real seconds since the previous read
			// and restarts the clock. Reads at 10.0 and then 10.25 return 0 and then 0.25. Because
			// it uses realtimeSinceStartup, timeScale does not affect it.
			float deltaTime = 0;
			
			if (!fixedTimeInited)
			{
				deltaTime = 0;
				lastFixedTime = Time.realtimeSinceStartup;
				
				fixedTimeInited = true;
			}
			else
			{
				deltaTime = Time.realtimeSinceStartup-lastFixedTime;
				lastFixedTime = Time.realtimeSinceStartup;
			}
			
			return deltaTime;
		}
	}
	
	public void WaitAndCall(float time, Action callback)
	{
		this.StartCoroutine(this.CallTimed(time, callback));
	}

	/// <summary>
	/// WaitForSeconds uses scaled time. A null callback is ignored by CallCallback.
	/// </summary>
	IEnumerator CallTimed(float time, Action callback)
	{
		yield return new WaitForSeconds(time);
		callback.CallCallback();
	}
	
	public event Action<MonoBehaviourExt> OnDestroyEvent;
	/// <summary>
	/// Waits for real time even while timeScale is 0, adding fixedTime once per frame until the
	/// total reaches time. It resets the shared clock, so running two of these at once on one
	/// component, or reading fixedTime elsewhere meanwhile, splits the deltas between the readers.
	/// </summary>
	public IEnumerator WaitForSecondsFixed(float time)
	{
		fixedTimeInited = false;
		float elapsed = 0;
		while(elapsed < time)
			{
				elapsed += fixedTime;
				yield return false;
			}
	}
	
	public void OnDestroy()
	{
		// Destruction outside play mode does not raise the event. CallCallback skips it when there
		// are no subscribers.
		if (!Application.isPlaying)
			return;
		
		OnDestroyEvent.CallCallback<MonoBehaviourExt>(this);
	}
	
	public static T Instantiate<T>(T source) where T : MonoBehaviourExt
	{
		return INTERNAL_Clone(source);
	}

	public static T Instantiate<T>(T source, Vector3 position, Quaternion rotation) where T : MonoBehaviourExt
	{
		var newObject = INTERNAL_Clone(source);
		newObject.transform.position = position;
		newObject.transform.rotation = rotation;

		return newObject;
	}
	
	private static T INTERNAL_Clone<T>(T source) where T : MonoBehaviourExt
	{
		// Object.Instantiate clones the whole GameObject, and `as T` returns the matching
		// component on the clone.
		return UnityEngine.Object.Instantiate(source) as T;
	}
	
	/// <summary>
	/// The cache refills whenever the stored reference compares equal to null, which in Unity
	/// includes a destroyed component.
	/// </summary>
	public new Rigidbody rigidbody
	{
		get
		{
		    if (_rigidbody == null)
		    {
		        _rigidbody = this.GetComponent<Rigidbody>();
		    }
		    return _rigidbody;
		}
	}
	public new Light light
	{
		get
		{
		    if (_light == null)
		    {
		        _light = this.GetComponent<Light>();
		    }
		    return _light;
		}
	}
	public new Animation animation
	{
		get
		{
		    if (_animation == null)
		    {
		        _animation = this.GetComponent<Animation>();
		    }
		    return _animation;
		}
	}
	
	public new ParticleSystem particleSystem
	{
		get
		{
		    if (_particleSystem == null)
		    {
		        _particleSystem = this.GetComponent<ParticleSystem>();
		    }
		    return _particleSystem;
		}
	}
	public new NetworkView networkView
	{
		get
		{
		    if (_networkView == null)
		    {
		        _networkView = this.GetComponent<NetworkView>();
		    }
		    return _networkView;
		}
	}
	public new AudioSource audio
	{
		get
		{
		    if (_audio == null)
		    {
		        _audio = this.GetComponent<AudioSource>();
		    }
		    return _audio;
		}
	}
	public new GameObject gameObject
	{
		get
		{
		    if (_gameObject == null)
		    {
		        _gameObject = base.gameObject;
		    }
		    return _gameObject;
		}
	}
	public new Transform transform
	{
		get
		{
		    if (_transform == null)
		    {
		        _transform = base.transform;
		    }
		    return _transform;
		}
	}
	
	public Vector3 position
	{
	    get
	    {
	        return this.transform.position;
	    }
	}
	public Vector3 localPosition
	{
	    get
	    {
	        return this.transform.localPosition;
	    }
	    set
	    {
	        this.transform.localPosition = value;
	    }
	}
	public Vector3 localEulerAngles
	{
	    get
	    {
	        return this.transform.localEulerAngles;
	    }
	    set
	    {
	        this.transform.localEulerAngles = value;
	    }
	}
	
	public new Camera camera
	{
		get
		{
		    if (_camera == null)
		    {
		        _camera = this.GetComponent<Camera>();
		    }
		    return _camera;
		}
	}
	
	public new Collider collider
	{
		get
		{
		    if (_collider == null)
		    {
		        _collider = this.GetComponent<Collider>();
		    }
		    return _collider;
		}
	}
	
	public new Renderer renderer
	{
		get
		{
		    if (_renderer == null)
		    {
		        _renderer = GetComponent<Renderer>();
		    }
		    return _renderer;
		}
	}
	
	/// <summary>
	/// Reads the Collider's world-space bounds, so it needs a Collider on the same object.
	/// </summary>
	public Bounds bounds
	{
		get
		{
			return collider.bounds;
		}
	}
	
	/// <summary>
	/// The values are bits, so they can be combined with |. The named combinations are exactly such
	/// unions.
	/// </summary>
	[Flags]
	public enum ParentType
	{
		Default   	= 0,
		NoScale 	= 1,
		NoRotation 	= 2,
		NoPosition	= 4,
		
		NoRotationAndPosition = NoRotation | NoPosition,
		NoScaleAndPosition = NoScale | NoPosition,
		NoRotationAndScale = NoRotation | NoScale
	}
}
