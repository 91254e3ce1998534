using UnityEngine;

/// <summary>
/// On each vehicle prefab: the body material that the garage repaints.
/// </summary>
public class PlayShare : MonoBehaviour
{
	public Material bodyMaterial;
}
