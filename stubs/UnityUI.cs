// Stand-in for Unity's UI, events, event system and scene manager (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement): only the members used.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Sprite sprite;
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>Setting a different value invokes onValueChanged, as in Unity.</summary>
	public class Dropdown : Behaviour
	{
		public class DropdownEvent : UnityEvent<int> { }

		private int current;
		public DropdownEvent onValueChanged = new DropdownEvent();

		public int value
		{
			get { return current; }
			set
			{
				if (value == current)
					return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(Engine.scenes[sceneBuildIndex].Key); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}

// CarsViewPresenter names this namespace; nothing in it is used. A namespace is only seen
// from another assembly through a type in it.
namespace DG.Tweening
{
	internal static class Unused { }
}
