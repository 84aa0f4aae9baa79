/*
 * Opens the shop panels from the main menu and drives shopingsystems and the swipe controls
 * through Play commands. Each test sets coins and item states as prefs. The tests cover buying,
 * the gate that applies before the tutorial, too few coins, swipe selection and model layout,
 * equip rules for vehicles and weapons, and the route the Play button takes through the shops into
 * scene 2, or into scene 1 when the demo is on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void StoreOpensTheWeaponShopAndBackReturns()
    {
        Play.Menu();
        Play.Run("send GameController ButtonActions store");
        Assert.True(Play.Shown("WeaponSystem"));
        // store shows WeaponSystem and hides the MainMenu canvas, and back later restores it.
        Assert.False(Play.Find("Canvas/MainMenu").activeSelf);
        Play.Run("send GameController shops VehicleSystem");
        Assert.True(Play.Shown("VehicleSystem"));
        Assert.False(Play.Shown("WeaponSystem"));
        Play.Run("send GameController ButtonActions back");
        Assert.False(Play.Shown("VehicleSystem"));
        Assert.True(Play.Find("Canvas/MainMenu").activeSelf);
        // disableShop closes a shop and brings the menu back, the same way back does.
        Play.Run("send GameController shops EnvironmentSystem", "send shopingsystems disableShop");
        Assert.False(Play.Shown("EnvironmentSystem"));
        Assert.True(Play.Find("Canvas/MainMenu").activeSelf);
    }

    [Fact]
    public void BuyingSubtractsThePriceUnlocksAndHidesTheButton()
    {
        Play.Menu("int CoinsInPocket 9000", "string weaponPurchaseHMG unlocked");
        // LMG has no pref given, yet reads locked after the menu loads, so unset items are written
        // as locked.
        Assert.Equal("locked", PlayerPrefs.GetString("weaponPurchaseLMG"));
        Assert.Equal("unlocked", PlayerPrefs.GetString("weaponPurchaseHMG"));
        Play.Run("send GameController ButtonActions store", "frames 2");
        // After two frames in the shop, the buy button of an item that is already unlocked is
        // hidden.
        Assert.False(Play.Find("HMG/HMG").activeSelf);
        // Buying LMG through its button costs 500 here: 9000 − 500 = 8500, and both the pref and
        // the ShopCoins text update.
        Play.Run("send shopingsystems buyWeapons @LMG/LMG");
        Assert.Equal(8500, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal("8500", Play.Get<Text>("ShopCoins").text);
        Assert.Equal("unlocked", PlayerPrefs.GetString("weaponPurchaseLMG"));
        Assert.False(Play.Find("LMG/LMG").activeSelf);
        // 8500 + 100 − 50 = 8550, shown in the same text.
        Play.Run("send shopingsystems AddCoins 100", "send shopingsystems SubtractCoins 50");
        Assert.Equal("8550", Play.Get<Text>("ShopCoins").text);
    }

    [Fact]
    public void BeforeTheTutorialOnlyStarterItemsSellButByNameSkipsTheGate()
    {
        Play.Menu("int CoinsInPocket 9000");
        // Without Totorail Yes, buying HMG, APV and CITY through their buttons does nothing, so
        // coins stay at 9000 and HMG stays locked.
        Play.Run("send GameController ButtonActions store", "send shopingsystems buyWeapons @HMG/HMG",
                 "send shopingsystems buyVehicle @APV/APV", "send shopingsystems buyENVIRONMENT @CITY/CITY");
        Assert.Equal(9000, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal("locked", PlayerPrefs.GetString("weaponPurchaseHMG"));
        // Passing the item name instead of a button skips that gate. After a swipe to APV, buying
        // it costs 3000: 9000 − 3000 = 6000.
        Play.Run("send GameController shops VehicleSystem", "frames 1", "swipe vehiclePurchase -600", "send shopingsystems buyVehicle APV");
        Assert.Equal(6000, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal("unlocked", PlayerPrefs.GetString("vehiclePurchaseAPV"));
    }

    [Fact]
    public void TooFewCoinsBuysNothing()
    {
        Play.Menu("int CoinsInPocket 400");
        // 400 coins is under LMG's 500 price, so neither the button form nor the name form buys
        // it, and the button stays shown.
        Play.Run("send GameController ButtonActions store", "send shopingsystems buyWeapons @LMG/LMG", "send shopingsystems buyWeapons LMG");
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal("locked", PlayerPrefs.GetString("weaponPurchaseLMG"));
        Assert.True(Play.Find("LMG/LMG").activeSelf);
    }

    [Fact]
    public void SwipeSelectsTheNextItemAndTheButtonsFollowItsState()
    {
        Play.Menu("string vehiclePurchaseAPV unlocked", "string vehiclePurchaseJEEP equip");
        Play.Run("send GameController shops VehicleSystem", "frames 2");
        // Because JEEP is equipped, Equiped shows and Equip is hidden.
        Assert.True(Play.Shown("vehiclePurchase/Equiped"));
        Assert.False(Play.Shown("vehiclePurchase/Equip"));
        // A −600 swipe moves on one item, and 60 frames let the slide settle.
        Play.Run("swipe vehiclePurchase -600", "frames 60");
        SwipeControl swipe = Play.Get<SwipeControl>("vehiclePurchase");
        // The SwipeControl index and the vehicleValue in PuchasingInGame agree on 1, APV. Its
        // panel shows, and Equip shows because APV is only unlocked.
        Assert.Equal(1, swipe.currentValue);
        Assert.Equal(1, Play.Get<PuchasingInGame>("shopingsystems").vehicleValue);
        Assert.True(Play.Shown("Panels/APV"));
        Assert.False(Play.Shown("Panels/JEEP"));
        Assert.True(Play.Shown("vehiclePurchase/Equip"));
        // The selected model sits at x 540 at full scale, and the previous one sits to its left.
        Assert.Equal(540f, Play.Find("Models/APV").transform.position.x, 0);
        Assert.Equal(1f, Play.Find("Models/APV").transform.localScale.x, 2);
        Assert.True(Play.Find("Models/JEEP").transform.position.x < 540f);
        // From 1, a −6000 swipe ends at 2 and a 4000 swipe ends at 0.
        Play.Run("swipe vehiclePurchase -6000");
        Assert.Equal(2, swipe.currentValue);
        Play.Run("swipe vehiclePurchase 4000");
        Assert.Equal(0, swipe.currentValue);
    }

    [Fact]
    public void EquipingIsExclusiveForVehiclesAndInPairsForWeapons()
    {
        Play.Menu("string vehiclePurchaseAPV equip", "string vehiclePurchaseJEEP unlocked", "string weaponPurchaseLMG unlocked",
                  "string weaponPurchaseHMG equip", "string weaponPurchaseRL equip", "string weaponPurchaseBP locked");
        // Equipping the selected JEEP sets it to equip and turns the equipped APV back to
        // unlocked.
        Play.Run("send GameController shops VehicleSystem", "frames 1", "send vehiclePurchase Equiping");
        Assert.Equal("equip", PlayerPrefs.GetString("vehiclePurchaseJEEP"));
        Assert.Equal("unlocked", PlayerPrefs.GetString("vehiclePurchaseAPV"));
        // Equipping LMG turns HMG back to unlocked while RL keeps equip.
        Play.Run("send GameController shops WeaponSystem", "frames 1", "send weaponPurchase Equiping");
        Assert.Equal("equip", PlayerPrefs.GetString("weaponPurchaseLMG"));
        Assert.Equal("unlocked", PlayerPrefs.GetString("weaponPurchaseHMG"));
        Assert.Equal("equip", PlayerPrefs.GetString("weaponPurchaseRL"));
        // Equiping on the locked BP leaves it locked.
        Play.Run("swipe weaponPurchase -1100", "send weaponPurchase Equiping");
        Assert.Equal("locked", PlayerPrefs.GetString("weaponPurchaseBP"));
    }

    [Fact]
    public void PlaySendsToTheShopUntilTheStarterSetIsEquippedThenLoadsGamePlay()
    {
        Play.Menu("int CoinsInPocket 9000", "string vehiclePurchaseJEEP equip");
        // With only JEEP equipped, play opens WeaponSystem. Once LMG is equipped it opens
        // EnvironmentSystem, and once DESERT is equipped too it starts the game.
        Play.Run("send Others play");
        Assert.True(Play.Shown("WeaponSystem"));
        PlayerPrefs.SetString("weaponPurchaseLMG", "equip");
        Play.Run("send Others play");
        Assert.True(Play.Shown("EnvironmentSystem"));
        PlayerPrefs.SetString("ENVIRONMENTSPurchaseDESERT", "equip");
        // On that final play it hides the banner, shows an ad, sets Totorail to Yes and loads
        // scene 2.
        string output = Play.Run("send Others play", "frames 1");
        Assert.Contains("banner hidden", output);
        Assert.Contains("[Unity Ads stand-in] show", output);
        Assert.Equal("Yes", PlayerPrefs.GetString("Totorail"));
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PlayAtAnotherIndexNeedsThatEnvironmentEquipped()
    {
        Play.Menu("string Totorail Yes");
        // After a swipe on Others, play checks that index's environment, JUNGLE here, and opens
        // EnvironmentSystem while it is not equipped.
        Play.Run("swipe Others -600", "send Others play");
        Assert.True(Play.Shown("EnvironmentSystem"));
        PlayerPrefs.SetString("ENVIRONMENTSPurchaseJUNGLE", "equip");
        // back closes the shop before play is tried again.
        Play.Run("send GameController ButtonActions back", "send Others play", "frames 1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PlayInTheDemoStartsTheFullGame()
    {
        Play.Menu();
        // With Demo set to yes after the menu has loaded, play switches Demo to no, sets coins to
        // 9000 and loads scene 1 instead of scene 2.
        PlayerPrefs.SetString("Demo", "yes");
        Play.Run("send Others play", "frames 1");
        Assert.Equal("no", PlayerPrefs.GetString("Demo"));
        Assert.Equal(9000, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal(1, Application.loadedLevel);
    }
}
