/*
 * Holds the single Player and routes coin and ticket changes through it. The Get methods spend
 * only when the balance covers the amount.
 */
using PreviewLabs;

public class PlayerManager {
	public static PlayerManager Instance;

	public Player player = new Player();

	public PlayerManager()
	{
		Instance = this;
	}

	#region Coins Tickets

	public void AddCoins(int num)
	{
		player.Coins += num;
	}

	/// <summary>
	/// Spending is all or nothing: with 50 coins, GetCoins(60) returns false and the balance stays
	/// 50.
	/// </summary>
	public bool GetCoins(int num)
	{
		if (num <= player.Coins) {
			player.Coins -= num;
			return true;
		}
		return false;
	}

	public void AddTickets(int num)
	{
		player.Tickets += num;
	}

	public bool GetTickets(int num)
	{
		if (num <= player.Tickets) {
			player.Tickets -= num;
			return true;
		}
		return false;
	}

	#endregion
}
