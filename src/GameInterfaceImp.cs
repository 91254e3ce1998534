/*
 * Implements the game interface's coin callback. It either grants coins and refreshes the garage
 * views, or resumes a finished run when not in the garage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInterfaceImp : GameInterface {

	public GameInterfaceImp()
	{

	}
		
	public override void AddCoins (int coins)
	{
		// Outside the garage scene the coins argument is not used: the callback hides the
		// game-over panel and resumes play through CotinueGame.
		if (SceneManager.GetActiveScene ().name != GameMgr.Instance.garageName) {
			ViewBase<OverViewPresenter>.Instance.HidePanel ();
			GameMgr.Instance.CotinueGame ();
		} else {
			PlayerManager.Instance.player.Coins += coins;
			ViewBase<TipViewPresenter> .Instance.UpdateTipMessage("Got " + coins + " Coins.");
			ViewBase<CarsViewPresenter>.Instance.UpdateCoins ();
			ViewBase<MapViewPresenter>.Instance.UpdateCoins ();
		}
	}
}
