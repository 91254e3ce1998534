using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the presenters: the first child is the panel, whose buttons, texts and images are
/// looked up by GameObject name, inactive ones included.
/// </summary>
public class ViewBase<T> : MonoBehaviour where T : ViewBase<T>
{
	public static T Instance;

	protected GameObject ViewObject;
	protected Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
	protected Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
	protected Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();

	protected virtual void Awake()
	{
		Instance = (T)this;
		ViewObject = transform.GetChild(0).gameObject;
		InitPanel();
	}

	protected virtual void InitPanel()
	{
		foreach (Button btn in ViewObject.GetComponentsInChildren<Button>(true))
		{
			GameObject go = btn.gameObject;
			ButtonDict[go.name] = btn;
			btn.onClick.AddListener(() => HandButton(go));
		}
		foreach (Text txt in ViewObject.GetComponentsInChildren<Text>(true))
			TextDict[txt.gameObject.name] = txt;
		foreach (Image img in ViewObject.GetComponentsInChildren<Image>(true))
			ImgDict[img.gameObject.name] = img;
	}

	protected virtual void HandButton(GameObject btn) {}
}
