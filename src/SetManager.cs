/*
 * Keeps settings as properties that go to PlayerPrefs keys on each access, beside a list of back
 * cameras to switch. The constructor publishes the new object as Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Settings, kept with PlayerPrefs.
/// </summary>
public class SetManager {
	public static SetManager Instance;

	public List<Camera> mirrorList = new List<Camera> ();

	public SetManager()
	{
		Instance = this;
	}

	/// <summary>
	/// Sound starts unmuted and mirrors on; camera and control types default to 0.
	/// </summary>
	public bool SoundMute { get { return PlayerPrefs.GetBool ("SoundMute", false); } set { PlayerPrefs.SetBool ("SoundMute", value); } }
	public bool UseMirrors { get { return PlayerPrefs.GetBool ("UseMirrors", true); } set { PlayerPrefs.SetBool ("UseMirrors", value); } }
	public int CameraType { get { return PlayerPrefs.GetInt ("CameraType", 0); } set { PlayerPrefs.SetInt ("CameraType", value); } }
	public int ControlType { get { return PlayerPrefs.GetInt ("ControlType", 0); } set { PlayerPrefs.SetInt ("ControlType", value); } }

	// Switches the listed back cameras on or off.
	public void SetUseMirrors(bool b)
	{
		// Touches only the cameras in mirrorList, so an empty list does nothing; the stored
		// UseMirrors value is not changed here.
		foreach (Camera c in mirrorList)
			c.enabled = b;
	}
}
