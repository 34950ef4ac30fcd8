using UnityEngine;

/// <summary>
/// Keyboard driving: left/right (or A/D) steer through SliderCentric.steerValue, down (or S) brakes
/// and lights the brake lights. Awake applies the control type saved as "control".
/// </summary>
public class KeysControll : MonoBehaviour
{
	public static KeysControll instance;

	public float steerSpeed = 1.5f;

	CarControl control;

	void Awake()
	{
		instance = this;
		if (PlayerPrefs.HasKey("control"))
			Constants.Default.controllType = (Constants.ControllType)PlayerPrefs.GetInt("control");
	}

	void Start()
	{
		Init();
	}

	/// <summary>
	/// Finds the player's car again and centres the steering.
	/// </summary>
	public void Init()
	{
		control = PlayerControl.instance != null ? PlayerControl.instance.control : null;
		SliderCentric.steerValue = 0.5f;
	}

	void Update()
	{
		if (control == null)
			return;

		float steer = 0;
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
			steer -= 1;
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
			steer += 1;
		if (steer != 0)
			SliderCentric.steerValue = Mathf.Clamp(SliderCentric.steerValue + steer * steerSpeed * Time.deltaTime, -0.34f, 1.34f);

		bool brake = Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S);
		if (brake != control.brake)
		{
			control.brake = brake;
			if (GamePlayManager.instance != null)
				GamePlayManager.instance.BrakeLights(brake);
		}
	}
}
