using UnityEngine;

/// <summary>
/// The race's input state, set by the control buttons.
/// </summary>
public class InputSystem : MonoBehaviour
{
	public static InputSystem inputSystem;

	public LineCarControl lineCarControl;
	public bool left, right, accel, brake;
	// The control layouts: 0 tilt, 1 buttons, 2 wheel.
	public GameObject[] controllers;

	void Awake()
	{
		inputSystem = this;
	}

	public void Accel(bool b)
	{
		accel = b;
	}

	// Braking also switches the rear light.
	public void Brake(bool b)
	{
		brake = b;
		GameMgr.Instance.SetCarRearLight(b);
	}

	public void SwitchController(int ty)
	{
		for (int i = 0; i < controllers.Length; i++)
			controllers[i].SetActive(i == ty);
	}
}
