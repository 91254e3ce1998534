using UnityEngine;

/// <summary>
/// The vehicle's engine sound.
/// </summary>
public class LineCarAudio : MonoBehaviour
{
	public AudioSource source;
}
