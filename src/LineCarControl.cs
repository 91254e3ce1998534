using UnityEngine;

/// <summary>
/// Drives the player's vehicle. Only the copy that GameMgr races moves, so the garage's preview
/// copy stays still.
/// </summary>
public class LineCarControl : MonoBehaviour
{
	public float MaxSpeed;
	public float Brake;
	public float Acc;
	public float Fuel;
	public bool useFull;
	public bool isMoto;
	public bool wheelControl;

	public Rigidbody rigi;
	public Collider collider;
	public GameObject Body;
	public GameObject flame;
	public GameObject rearLight;
	public Camera backCamera;
	public Transform cameraFollow1;
	public Transform cameraFollow2;
	public Transform cameraFollow3;
	public Transform cameraContnier;
	public AudioSource fullAudioSource;
	public LineCarAudio lineCarAudio;

	public float bodyRotationX;
	public float bodyRotationY;
	public float bodyRotationZ;

	public int m_GearNum;
	public float CurrentSpeed;

	bool Racing
	{
		get { return GameMgr.Instance != null && GameMgr.Instance.lineCarControl == this && !GameMgr.Instance.over; }
	}

	/// <summary>
	/// Speed is in km/h: the throttle adds Acc * 10 and the brake takes Brake * 10 per second,
	/// otherwise it eases down by 5 per second. The road is 12 wide, steering moves 8 per second.
	/// </summary>
	void Update()
	{
		if (!Racing)
			return;
		InputSystem input = InputSystem.inputSystem;
		if (input.accel)
			CurrentSpeed += Acc * 10 * Time.deltaTime;
		if (input.brake)
			CurrentSpeed -= Brake * 10 * Time.deltaTime;
		if (!input.accel && !input.brake)
			CurrentSpeed -= 5 * Time.deltaTime;
		CurrentSpeed = Mathf.Clamp(CurrentSpeed, 0, MaxSpeed);
		m_GearNum = (int)(CurrentSpeed / 40);

		float steer;
		if (wheelControl)
			steer = (input.right ? 1 : 0) - (input.left ? 1 : 0);
		else
			steer = Mathf.Clamp(Input.acceleration.x * 2, -1, 1);

		Vector3 pos = transform.position;
		pos.z += CurrentSpeed / 3.6f * Time.deltaTime;
		pos.x = Mathf.Clamp(pos.x + steer * 8 * Time.deltaTime, -6, 6);
		transform.position = pos;
		Body.transform.localRotation = Quaternion.Euler(bodyRotationX * steer, bodyRotationY * steer, bodyRotationZ * steer);
	}

	void OnCollisionEnter(Collision c)
	{
		if (!Racing)
			return;
		GameMgr.Instance.GameOver();
		GameMgr.Instance.CarCollisionOver(c.gameObject);
	}
}
