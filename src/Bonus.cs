using UnityEngine;

/// <summary>
/// The garage's bonus game: a draw from the prize list, credited after a 2 s spin.
/// </summary>
public class Bonus : MonoBehaviour
{
	public int[] prizes = { 100, 200, 500, 1000, 2000 };

	// True while no draw is running.
	public bool IsOK { get; private set; } = true;

	private int prize;

	public void StartBonusGame()
	{
		IsOK = false;
		prize = prizes[Random.Range(0, prizes.Length)];
		Invoke("EndBonusGame", 2f);
	}

	void EndBonusGame()
	{
		PlayerManager.Instance.AddCoins(prize);
		ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Got " + prize + " Coins.");
		ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
		IsOK = true;
	}
}
