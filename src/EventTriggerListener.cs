using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes a button's pointer down and up on as onDown and onUp with its GameObject.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public System.Action<GameObject> onDown, onUp;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (onDown != null)
			onDown(gameObject);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (onUp != null)
			onUp(gameObject);
	}
}
