/*
 * Drives the garage through scripted taps and checks what it shows and keeps: browsing vehicles,
 * buying, upgrading, repainting, the daily sign-in panel and the bonus draw. Labels are read by
 * name through Text and Visible, and balances through P. The coin arithmetic assumes a starting
 * balance of 1000 coins and no tickets.
 */
using UnityEngine;
using Xunit;

public class GarageTests : PlayTest
{
	[Fact]
	public void BrowsingShowsEachVehicleWithStatsPriceLockAndCosts()
	{
		// Car 2 is set to speed level 3 before the garage opens, so its speed upgrade label reads
		// Max when browsing reaches it.
		CarManager.Instance.carList[2].SpeedLevel = 3;
		Garage();
		Assert.Equal(("Vehicle0", "120", "8", "4", "0", "500"), (ViewBase<CarsViewPresenter>.Instance.CurrCarObj.name,
			Text("txtMaxSpeed"), Text("txtBrake"), Text("txtMaxFuel"), Text("txtCarCoin"), Text("txtSpeedUpCoins")));
		Assert.True(Visible("objLock"));
		Run("tap btnNextCar");
		Assert.Equal(("Vehicle1", "140", "3000"), (ViewBase<CarsViewPresenter>.Instance.CurrCarObj.name, Text("txtMaxSpeed"), Text("txtCarCoin")));
		// Next, next, previous goes from Vehicle1 to Vehicle3 and back, so the checks below read
		// Vehicle2.
		Run("tap btnNextCar", "tap btnNextCar", "tap btnPreCar");
		Assert.Equal(("200", "8000", "Max", "400"), (Text("txtMaxSpeed"), Text("txtCarCoin"), Text("txtSpeedUpCoins"), Text("txtBrakeUpCoins")));
		// Only one vehicle object may exist after these switches, so each switch must replace the
		// shown model rather than add one.
		Assert.Single(Engine.Objects, g => g.name.StartsWith("Vehicle"));
	}

	[Fact]
	public void BuyingChargesAndUnlocksOrShowsNotEnoughCoins()
	{
		Garage();
		// Vehicle1 costs 3000 against a balance of 1000, so the purchase is refused and the lock
		// stays.
		Run("tap btnNextCar", "tap btnBuyCar");
		Assert.Equal("NOT Enough Coins", Text("txtMessage"));
		Assert.True(Visible("objLock"));
		P.Coins = 3000;
		Run("tap btnBuyCar");
		Assert.Equal(("Unlock Success", "0"), (Text("txtMessage"), Text("txtPlayerCoin")));
		Assert.False(Visible("objLock"));
		Assert.False(CarManager.Instance.carList[1].Locked);
	}

	[Fact]
	public void UpgradesTellLockedSuccessNotEnoughAndHighest()
	{
		Garage();
		Run("tap btnUpSpeed");
		Assert.Equal("Locked", Text("txtMessage"));
		Run("tap btnBuyCar", "tap btnUpSpeed");
		// Vehicle0 is bought for 0, then one speed level costs 500: 1000 coins become 500, the
		// speed goes from 120 to 135, and the next level is priced 1000.
		Assert.Equal(("Upgrade Success", "500", "135", "1000"), (Text("txtMessage"), Text("txtPlayerCoin"), Text("txtMaxSpeed"), Text("txtSpeedUpCoins")));
		Run("tap btnUpSpeed");
		Assert.Equal(("NOT Enough Coins", "500", 1), (Text("txtMessage"), Text("txtPlayerCoin"), CarManager.Instance.currentCar.SpeedLevel));
		CarManager.Instance.currentCar.BrakeLevel = 3;
		Run("tap btnUpBrake");
		// A brake level of 3 is the top, so the tap is refused and the balance is left as it was.
		Assert.Equal(("Highest Level", 500), (Text("txtMessage"), P.Coins));
	}

	[Fact]
	public void RepaintPreviewsAppliesForFiveHundredAndCloseDropsThePreview()
	{
		Garage();
		Run("tap btnColor");
		Assert.Equal("Locked", Text("txtMessage"));
		Assert.False(Visible("btnApplyColor"));
		Run("tap btnBuyCar", "tap btnColor", "tap btnColor3");
		Assert.Equal(Swatch(3), Paint);
		Run("tap btnApplyColor");
		Assert.Equal(("Success", "500"), (Text("txtMessage"), Text("txtPlayerCoin")));
		Assert.False(Visible("btnApplyColor"));
		Assert.Equal(Swatch(3), CarManager.Instance.currentCar.color);
		Run("tap btnColor", "tap btnColor5");
		Assert.Equal(Swatch(5), Paint);
		// Closing after a preview of colour 5 restores the applied colour 3 and charges nothing.
		Run("tap btnColorClose");
		Assert.Equal(Swatch(3), Paint);
		Assert.Equal(500, P.Coins);
	}

	[Fact]
	public void SignInShowsOnceARunAndClaimsTheReward()
	{
		Run("tap btnPlay");
		Assert.True(Visible("btnSign0"));
		Run("tap btnSign0");
		Assert.False(Visible("btnSign0"));
		Assert.Equal(1, P.Tickets);
		Assert.Equal("1", Text("txtPlayerTickets"));
		// Reopening the garage in the same run must not show the panel again; only a restart does.
		Run("tap btnBack", "tap btnPlay");
		Assert.False(Visible("btnSignClose"));
		Run("quit");
		Restart();
		Run("tap btnPlay");
		Assert.True(Visible("imgGetSign0"));
		Assert.False(Visible("btnSign0") || Visible("btnSign1"));
		// Right after a claim, the next one is about a day away, so the countdown reads 23 or 24
		// hours.
		Assert.Matches("^2[34]:[0-5][0-9]:[0-5][0-9]$", Text("txtSign1"));
		P.Year = 2000; // a day has passed: the second claim closes the panel and shows the vehicle again
		ViewBase<CarsViewPresenter>.Instance.ShowSign();
		Run("tap btnSign1");
		Assert.Equal((2, 3000, false, true), (P.SignDay, P.Coins, Visible("imgSign"), Visible("CarPos")));
	}

	[Fact]
	public void BonusGameTakesATicketAndCreditsAPrize()
	{
		P.Tickets = 1;
		Garage();
		Run("tap btnBonus");
		Assert.False(Visible("btnBack"));
		Run("tap btnBonusStart");
		Assert.Equal("0", Text("txtPlayerTickets"));
		Run("wait 2");
		int prize = P.Coins - 1000;
		Assert.Contains(prize, new[] { 100, 200, 500, 1000, 2000 });
		Assert.Equal(("Got " + prize + " Coins.", P.Coins.ToString()), (Text("txtMessage"), Text("txtPlayerCoin")));
		Run("tap btnBonusBack");
		Assert.True(Visible("btnBack"));
	}
}
