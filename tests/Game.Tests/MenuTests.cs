/*
 * Drives the main menu, showroom and level list through host click, key and wait commands,
 * checking panels, preferences and host requests. The tests that call Start confirm that a menu
 * choice carries into the level. Waits before showroom clicks let its cool-down run out, because a
 * click made during the cool-down does not step the car.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstRunStoresCoinsAndSoundAndTheLabelFollowsTheCoins()
	{
		Do("wait 0.1");
		// On first run the menu stores 0 coins and volume 1; the coins label then follows later
		// changes to PlayerCoins.
		Assert.Equal((0, 1), (Pref("PlayerCoins"), Pref("PlayerVolume")));
		PlayerPrefs.SetInt("PlayerCoins", 42);
		Do("wait 0.1");
		Assert.Equal("42", Text("CoinsLabel"));
	}

	[Fact]
	public void PanelsToggleAndEscapeOpensTheExitPanelLater()
	{
		Do("click MainMenu EnableMenu GetCoins");
		// After GetCoins is enabled, it, Logo and TopBar are the only active Canvas children, in
		// hierarchy order.
		Assert.Equal(new[] { "GetCoins", "Logo", "TopBar" }, Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Do("click MainMenu OptionsMenu");
		Assert.True(Shown("Options"));
		Do("click MainMenu GraphicsMenu");
		Assert.Equal((false, true, false), (Shown("Options"), Shown("Graphics"), Shown("Logo")));
		// Clicking a panel's menu again closes it and brings the Logo back.
		Do("click MainMenu GraphicsMenu", "click MainMenu ExitMenu");
		Assert.Equal((false, true, true), (Shown("Graphics"), Shown("Logo"), Shown("Exit")));
		Do("click MainMenu ExitMenu", "click MainMenu EnableBackground");
		Assert.Equal((false, true), (Shown("Exit"), Shown("Background")));
		// Escape does not open the exit panel at once; it appears within 0.2 s.
		Do("click MainMenu DisableBackground", "click MainMenu EnableMenu Entrance", "key Escape");
		Assert.Equal((false, false), (Shown("Entrance"), Shown("Exit")));
		Do("wait 0.2");
		Assert.True(Shown("Exit"));
	}

	[Fact]
	public void SoundFlipsInTheMenuAndTheLevelAppliesIt()
	{
		Do("click MainMenu EnableSound");
		Assert.Equal((0, 0f, "sound off"), (Pref("PlayerVolume"), AudioListener.volume, Sprite("SoundButton")));
		Start(1);
		Assert.Equal((0f, "sound off"), (AudioListener.volume, Sprite("SoundButton")));
		Do("click GameplayMenu EnableSound");
		Assert.Equal((1, 1f, "sound on"), (Pref("PlayerVolume"), AudioListener.volume, Sprite("SoundButton")));
	}

	[Fact]
	public void GraphicsSetTheQualityLevel()
	{
		// High, medium and low map to quality levels 5, 3 and 0.
		Do("click MainMenu HighGraphics");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Do("click MainMenu MedGraphics");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Do("click MainMenu LowGraphics");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void RewardedCoinsOnlyOnSuccess()
	{
		// Only the successful reward pays, leaving 1500 coins.
		Do("click MainMenu EarnVirtualItem true", "click MainMenu EarnVirtualItem false");
		Assert.Equal(1500, Pref("PlayerCoins"));
	}

	[Fact]
	public void ShowroomSpawnsCarsStepsWithCoolDownAndShowsTheirInfo()
	{
		Do("wait 0.5", "click MainMenu ShowroomMenu", "wait 0.2");
		Assert.True(Shown("Showroom"));
		Assert.Equal("MonsterTruckHummer(Clone)", Car.name);
		Assert.Equal("MonsterTruckHummer\n\rHull Armor: 4", Text("CarInfo"));
		// Of the two quick clicks only the first counts, so the garage steps one car, to
		// MonsterTruckMers, and the old car is replaced.
		Do("wait 0.5", "click Garage positiveCarIndex", "click Garage positiveCarIndex", "wait 0.2");
		Assert.Equal("MonsterTruckMers\n\rHull Armor: 6", Text("CarInfo"));
		Assert.Single(Engine.Objects, g => g.tag == "Player");
		// Clicks half a second apart both count, forward and then back to car 1.
		Do("wait 0.5", "click Garage positiveCarIndex", "wait 0.5", "click Garage negativeCarIndex", "wait 0.2");
		Assert.Equal("MonsterTruckMers(Clone)", Car.name);
	}

	[Fact]
	public void BuyingNeedsCoinsAndForbiddenCarsCannotBeSelected()
	{
		Do("wait 0.5", "click MainMenu ShowroomMenu", "wait 0.5", "click Garage positiveCarIndex");
		// Car 1 costs 1000 and no coins are saved, so the shortfall is the whole price.
		Assert.Equal((true, false, "1000"), (Shown("BuyButton"), Shown("SelectButton"), Text("Price")));
		Do("click Garage BuyVehicle");
		Assert.Equal("You have to earn 1000 more stars.", Text("NotEnoughText"));
		// The 1500 reward pays the 1000 price and leaves 500, and the car is stored as owned.
		Do("click MainMenu EarnVirtualItem true", "click Garage BuyVehicle");
		Assert.Equal((1, 500, false, true), (Pref("OwnedCarIndex1"), Pref("PlayerCoins"), Shown("BuyButton"), Shown("SelectButton")));
		Showroom.Instance.arenaMode = true;
		Do("wait 0.1");
		Assert.Equal((true, false), (Shown("CantSelect"), Shown("SelectButton")));
		(Showroom.Instance.arenaMode, Showroom.Instance.highwayMode) = (false, true);
		Do("wait 0.1");
		Assert.Equal((true, false), (Shown("CantSelect"), Shown("SelectButton")));
		// 0.6 s after the last click the cool-down is over, and stepping back to car 0 makes it
		// selectable in highway mode.
		Do("wait 0.4", "click Garage negativeCarIndex");
		Assert.Equal((false, true), (Shown("CantSelect"), Shown("SelectButton")));
	}

	[Fact]
	public void TheChosenCarIsTheOneTheLevelSpawns()
	{
		PlayerPrefs.SetInt("OwnedCarIndex1", 1);
		Do("wait 0.5", "click MainMenu ShowroomMenu", "wait 0.5", "click Garage positiveCarIndex", "click SelectButton SelectedCar");
		Assert.Equal(1, Pref("CarIndex"));
		Start(1);
		Assert.Equal("MonsterTruckMers(Clone)", Car.name);
	}

	[Fact]
	public void LevelListStoresTheChoiceAndShowsStarsAndUnlocks()
	{
		PlayerPrefs.SetInt("Level 1_currentLevelStars", 2);
		PlayerPrefs.SetInt("unlockedLevelCount", 1);
		// Level 1 was passed with 2 stars and one level is unlocked, so level 2 can be chosen; its
		// star data and how-to text are then saved under its name.
		Do("click MainMenu EnableMenu FreeRideStages", "wait 0.1", "click 2 OnClick", "click 2 MenuSetStarsData", "click LevelInfo GetLevelsData");
		Assert.Equal(("Level 2", "500,750,1000", "120,90,60"), (PlayerPrefs.GetString("SceneIndex"), PlayerPrefs.GetString("starScoreData_Level 2"), PlayerPrefs.GetString("starTimesData_Level 2")));
		Assert.Equal("Night: collect the coin before the battery runs flat.", Text("HowToText"));
		Assert.Equal(Text("HowToText"), PlayerPrefs.GetString("SelectedLevelHowToText"));
		Assert.Equal(("1", "2 stars", "no stars"), (Text("LevelNum 1"), Sprite("Stars 1"), Sprite("Stars 2")));
		// Level 3 is still locked, so the host reports that its button can't be pressed.
		Assert.Equal("3 can't be pressed", Do("click 3 OnClick"));
		Assert.Equal("HowTo", MenuLevelManager.getChildGameObject(Find("3"), "HowTo").name);
		// getChildGameObject returns null when no child has the name.
		Assert.Null(MenuLevelManager.getChildGameObject(Find("3"), "Nothing"));
	}

	[Fact]
	public void StartSceneLoadsTheChosenLevelOneSecondLater()
	{
		Do("wait 0.1", "click MainMenu EnableMenu FreeRideStages", "click 1 OnClick", "click MainMenu StartScene", "wait 0.9");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Do("wait 0.2");
		// The scene loads one second after StartScene: still the menu at 0.9 s, Level 1 by 1.1 s.
		Assert.Equal("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void LinksAndQuitReachTheHost()
	{
		Do("click MainMenu OpenURL https://example.org/more", "click MainMenu Exit");
		Assert.Equal(("https://example.org/more", true), (Engine.OpenedURLs.Single(), Engine.QuitRequested));
		// The flag is cleared so that the level's Exit must set it again.
		Engine.QuitRequested = false;
		Start(1);
		Do("click GameplayMenu OpenURL https://example.org/rate", "click GameplayMenu Exit");
		Assert.Equal(("https://example.org/rate", true), (Engine.OpenedURLs.Last(), Engine.QuitRequested));
	}

	[Fact]
	public void PushNotificationsRegisterTheKeyAndHandler()
	{
		// The key and handler are registered when the menu loads, with no clicks.
		Assert.Equal(("game-app-id", true), (OneSignal.appId, OneSignal.inAppAlerts));
		Assert.NotNull(OneSignal.notificationDelegate);
	}
}
