using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Steps the tests share: the garage past the sign-in panel, a race in a mode.</summary>
public abstract class PlayTest : GameTest
{
	protected static Player P => PlayerManager.Instance.player;
	protected static LineCarControl Car => GameMgr.Instance.lineCarControl;
	protected static string Scene => SceneManager.GetActiveScene().name;

	protected void Garage() => Run("tap btnPlay", "tap btnSignClose");

	/// <summary>From the garage: map page, mode page, mode, Play, then 1 s of race.</summary>
	protected string Play(int mode = 0) => Run("tap btnNext", "tap btnNext", "tap btnType" + mode, "tap btnPlay", "wait 1");

	protected void Race(int mode = 0)
	{
		Garage();
		Play(mode);
	}

	protected int Number(string name) => int.Parse(Text(name));

	/// <summary>The paint of the vehicle shown in the garage.</summary>
	protected static Color Paint => ViewBase<CarsViewPresenter>.Instance.CurrCarObj.GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor");

	protected static Color Swatch(int i) => System.Linq.Enumerable.First(Engine.Objects, g => g.name == "btnColor" + i).GetComponent<UnityEngine.UI.Image>().color;
}
