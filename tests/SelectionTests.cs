/*
 * Covers the truck, car, vehicle and level selection screens (scenes 3, 6, 7 and 4) with the same
 * Play commands. Each screen helper seeds prefs after Launch and before the load, so the screen
 * reads them when it starts. Assertions check label text, which models, buttons and dialogs are
 * active, the prefs written and the scene loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckSelectionTests
{
	static void Screen(int score)
	{
		Play.Launch(true);
		PlayerPrefs.SetInt("Score", score);
		Play.Run("load 3");
	}

	static string Price() { return Play.Get<Text>("PriceText").text; }

	[Fact]
	public void NextAndPreviousWrapOverFourTrucksWithTheirPrices()
	{
		// Truck 0 costs 0 and is selectable; trucks 1 and 3 show 50000 and 150000, while locked
		// trucks show Buy and Lock instead of Select.
		Screen(0);
		Assert.Equal("0", Price());
		Assert.True(Play.Active("SelectButton"));
		Play.Run("tap TruckSelection NextBtn");
		Assert.Equal("50000", Price());
		Assert.True(Play.Active("Truck1") && !Play.Active("Truck0"));
		Assert.True(Play.Active("BuyButton") && Play.Active("LockButton") && !Play.Active("SelectButton"));
		Play.Run("tap TruckSelection NextBtn", "tap TruckSelection NextBtn");
		Assert.Equal("150000", Price());
		// A fourth Next wraps from truck 3 back to truck 0, and Prev from truck 0 wraps to truck
		// 3.
		Play.Run("tap TruckSelection NextBtn");
		Assert.Equal("0", Price());
		Play.Run("tap TruckSelection PrevBtn");
		Assert.Equal("150000", Price());
		Assert.True(Play.Active("Truck3"));
	}

	[Fact]
	public void BuyingTakesThePriceAndUnlocksTheTruckShownAndEveryOneBelowIt()
	{
		Screen(160000);
		// Prev from truck 0 reaches truck 3; 160000 − 150000 leaves 10000 in both the pref and the
		// cash label.
		Play.Run("tap TruckSelection PrevBtn", "tap TruckSelection BuyTruck");
		Assert.Equal(10000, PlayerPrefs.GetInt("Score"));
		Assert.Equal("10000", Play.Get<Text>("CashText").text);
		Assert.True(Play.Active("SelectButton") && !Play.Active("BuyButton"));
		// Next wraps to truck 0 and then reaches truck 1, which is selectable though never bought
		// on its own.
		Play.Run("tap TruckSelection NextBtn");
		Assert.True(Play.Active("SelectButton"));
		Play.Run("tap TruckSelection NextBtn");
		Assert.True(Play.Active("SelectButton"));
	}

	[Fact]
	public void BuyingWithTooLittleScoreChangesNothing()
	{
		// 49999 is one below truck 1's price of 50000, so the buy fails.
		Screen(49999);
		Play.Run("tap TruckSelection NextBtn", "tap TruckSelection BuyTruck");
		Assert.Equal(49999, PlayerPrefs.GetInt("Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockTrucks"));
		Assert.True(Play.Active("BuyButton"));
	}

	[Fact]
	public void SelectLoadsLevelSelectionWithTheTruckAndBackLoadsModeSelection()
	{
		Screen(0);
		// Two Nexts reach truck 2, which becomes selected_truck.
		Play.Run("tap TruckSelection NextBtn", "tap TruckSelection NextBtn", "tap TruckSelection selectButton");
		Assert.Equal(2, TruckSelection.selected_truck);
		Assert.Equal(4, Engine.LoadedLevel);
		Play.Run("load 3", "tap TruckSelection backButton");
		Assert.Equal(2, Engine.LoadedLevel);
	}

	[Fact]
	public void WatchAddsThreeThousandToScoreAndTheLabelOncePerVideo()
	{
		Screen(100);
		// Each video adds 3000: 100 + 2 × 3000 = 6100.
		Play.Run("tap TruckSelection Watch", "tap TruckSelection Watch");
		Assert.Equal(6100, PlayerPrefs.GetInt("Score"));
		Assert.Equal("6100", Play.Get<Text>("CashText").text);
	}
}

public class CarSelectionTests
{
	/// <summary>
	/// Cash and completed levels are seeded before scene 6 loads; the SDK is left uninitialised.
	/// </summary>
	static void Screen(int cash, int levels = 0)
	{
		Play.Launch();
		PlayerPrefs.SetInt("currentCash", cash);
		PlayerPrefs.SetInt("levels", levels);
		Play.Run("load 6");
	}

	static string Cost() { return Play.Get<Text>("CarCostText").text; }

	[Fact]
	public void NextAndPreviousShowEachCarsBarsCostsAndLock()
	{
		// With 0 cash stored, the label shows 2000; car 0 costs 1200 and starts locked, with Next
		// hidden.
		Screen(0);
		Assert.Equal("2000", Play.Get<Text>("CashText").text);
		Assert.Equal("1200", Cost());
		Assert.True(Play.Active("LockImage") && Play.Active("BuyButton") && !Play.Active("NextButton"));
		Play.Run("tap CarSelection nextButton");
		Assert.True(Play.Active("Car1") && !Play.Active("Car0"));
		Assert.Equal("3000", Cost());
		Assert.Equal("1000", Play.Get<Text>("RepairCostText").text);
		Assert.Equal(0.7f, Play.Get<Image>("HealthBar").fillAmount);
		// Cars 2 and 3 cost 16000 and 28000, and car 2's health bar fills to 0.3.
		Play.Run("tap CarSelection nextButton", "tap CarSelection nextButton", "tap CarSelection nextButton");
		Assert.Equal("28000", Cost());
		Play.Run("tap CarSelection previousButton");
		Assert.Equal("16000", Cost());
		Assert.Equal(0.3f, Play.Get<Image>("HealthBar").fillAmount);
	}

	[Fact]
	public void BuyingNeedsMoreCashThanThePrice()
	{
		// 1201 buys car 0 at 1200, leaving 1, and unlocks it.
		Screen(1201);
		Play.Run("tap CarSelection buyButton");
		Assert.Equal(1, PlayerPrefs.GetInt("car0Unclock"));
		Assert.Equal("1", Play.Get<Text>("CashText").text);
		Assert.True(Play.Active("NextButton") && !Play.Active("LockImage"));
		// 3000 equals car 1's price, yet the buy fails, so cash must exceed the price; the dialog
		// hides the car model until it is closed.
		Screen(3000);
		Play.Run("tap CarSelection nextButton", "tap CarSelection buyButton");
		Assert.Equal(0, PlayerPrefs.GetInt("car1Unclock"));
		Assert.True(Play.Active("NotEnoughCashDialog"));
		Assert.False(Play.Active("Car1"));
		Play.Run("tap CarSelection backNotEnoughCash");
		Assert.False(Play.Active("NotEnoughCashDialog"));
		Assert.True(Play.Active("Car1"));
	}

	[Fact]
	public void NextStoresTheCarAndItsValueAndLoadsTheNextSceneBackTheOneBefore()
	{
		Screen(0);
		// Moving on stores car 1 as activeCar and its 3000 price as carValue, then loads scene 7.
		Play.Run("tap CarSelection nextButton", "tap CarSelection nextScene");
		Assert.Equal(1, PlayerPrefs.GetInt("activeCar"));
		Assert.Equal(3000, PlayerPrefs.GetInt("carValue"));
		Assert.Equal(7, Engine.LoadedLevel);
		Play.Run("load 6", "tap CarSelection backScene");
		Assert.Equal(5, Engine.LoadedLevel);
	}

	[Fact]
	public void CarsTwoAndThreeNeedFiveAndEightLevels()
	{
		// With 4 levels, car 2 needs 5, so a message prints, the screen stays on scene 6 and no
		// activeCar is stored.
		Screen(0, 4);
		string output = Play.Run("tap CarSelection nextButton", "tap CarSelection nextButton", "tap CarSelection nextScene");
		Assert.Contains("complete 5 levels", output);
		Assert.Equal(6, Engine.LoadedLevel);
		Assert.False(PlayerPrefs.HasKey("activeCar"));
		Screen(0, 7);
		Play.Run("tap CarSelection nextButton", "tap CarSelection nextButton", "tap CarSelection nextScene");
		Assert.Equal(7, Engine.LoadedLevel);
		// With 7 levels, car 3 needs 8 and is refused; activeCar stays 2 from the car 2 choice
		// just before.
		Play.Run("load 6", "tap CarSelection nextButton", "tap CarSelection nextButton", "tap CarSelection nextButton", "tap CarSelection nextScene");
		Assert.Equal(6, Engine.LoadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("activeCar"));
	}
}

public class VehicleSelectionTests
{
	[Fact]
	public void ArrowsStepThroughTheVehiclesAndHideAtEitherEnd()
	{
		Play.Launch();
		Play.Run("load 7");
		// The first vehicle shows no left arrow; two right taps reach vehicle 2, the last, where
		// the right arrow hides.
		Assert.False(Play.Active("LeftArrow"));
		Play.Run("tap VehicleSelection RightArrowClick", "tap VehicleSelection RightArrowClick");
		Assert.True(Play.Active("Vehicle2") && Play.Active("Spec2") && !Play.Active("Vehicle1"));
		Assert.False(Play.Active("RightArrow"));
		Assert.True(Play.Active("LeftArrow"));
		Play.Run("tap VehicleSelection LeftArrowClick");
		Assert.True(Play.Active("Vehicle1") && Play.Active("RightArrow"));
	}

	[Fact]
	public void SelectStoresTheVehicleAndLoadsTheNextSceneBackTheOneBefore()
	{
		Play.Launch();
		// Select stores vehicle 1 and asks for build index 8; the host reports that it cannot load
		// it and scene 7 stays loaded.
		string output = Play.Run("load 7", "tap VehicleSelection RightArrowClick", "tap VehicleSelection SelectBtnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
		Assert.Contains("Scene with build index 8 couldn't be loaded", output);
		Assert.Equal(7, Engine.LoadedLevel);
		Play.Run("tap VehicleSelection BackBtnClick");
		Assert.Equal(6, Engine.LoadedLevel);
	}
}

public class LevelSelectionTests
{
	/// <summary>
	/// The SDK is ready, and the returned load output lets the caller check the screen's
	/// interstitial.
	/// </summary>
	static string Screen(int levels)
	{
		Play.Launch(true);
		PlayerPrefs.SetInt("levels", levels);
		return Play.Run("load 4");
	}

	[Fact]
	public void ALevelButtonShowsItsPictureAndNameWithSelectVideoOrLock()
	{
		// With levels at 2, level 3 is selectable, level 4 is offered by video and level 5 is
		// locked.
		Assert.Contains("ConsoliAds.ShowInterstitial(1)", Screen(2));
		Play.Run("tap LevelSelection levelButtonPressed 3");
		Assert.Equal("level3", Play.Get<Image>("LevelPicture").sprite.name);
		Assert.Equal("Level 3", Play.Get<Text>("LevelText").text);
		Assert.True(Play.Active("SelectButton"));
		Play.Run("tap LevelSelection levelButtonPressed 4");
		Assert.True(Play.Active("Video4") && !Play.Active("SelectButton"));
		Play.Run("tap LevelSelection levelButtonPressed 5");
		Assert.True(Play.Active("Lock5") && !Play.Active("Video5") && !Play.Active("SelectButton"));
		// Pressing level 4 again clears the lock shown for level 5.
		Play.Run("tap LevelSelection levelButtonPressed 4");
		Assert.True(Play.Active("Video4") && !Play.Active("Lock5"));
	}

	[Fact]
	public void SelectLoadsGameplayWithThatLevelAndBackLoadsTruckSelection()
	{
		Screen(2);
		// Gameplay loads about one second after Select: scene 4 at 0.9 seconds and scene 5, with
		// Level3 active, at 1.1.
		Play.Run("tap LevelSelection levelButtonPressed 3", "tap LevelSelection SelectBtnClick", "wait 0.9");
		Assert.Equal(4, Engine.LoadedLevel);
		Play.Run("wait 0.2");
		Assert.Equal(5, Engine.LoadedLevel);
		Assert.True(Play.Active("Level3"));
		Play.Run("load 4", "tap LevelSelection BackBtnClick", "wait 0.6");
		Assert.Equal(3, Engine.LoadedLevel);
	}

	[Fact]
	public void WatchOnTheVideoLevelUnlocksItEvenAfterAnEarlierReward()
	{
		Screen(2);
		PluginsInitialization.isRewarded = true;
		// Watching on level 4 raises levels from 2 to 3, which makes level 4 selectable.
		Play.Run("tap LevelSelection levelButtonPressed 4", "tap LevelSelection Watch");
		Assert.Equal(3, PlayerPrefs.GetInt("levels"));
		Assert.True(Play.Active("SelectButton") && !Play.Active("Video4"));
		Play.Run("tap LevelSelection SelectBtnClick", "wait 1.1");
		Assert.True(Play.Active("Level4"));
	}
}
