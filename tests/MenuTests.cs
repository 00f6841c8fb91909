/*
 * Covers the main menu scene: startup from saved prefs, level selection, settings, rate and link
 * buttons, store purchases, rewarded bonuses, the garage and the animated live menu. Each test
 * sets prefs, launches, then replays clicks, key presses and waits. Results are read from scene
 * objects, from PlayerPrefs, and from console text that Printed captures for actions that would
 * leave the app.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithSavedSettings()
    {
        // The loading screen is still up at 1 second and gone by 2.1. Only the sound volume is
        // preset, so the music slider shows its default of 1. Owning DoubleTime disables its store
        // button, while remove-damage stays buyable.
        PlayerPrefs.SetFloat("savedVolume", 0.4f);
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("DoubleTime", 1);
        Launch();
        Do("wait 1");
        Assert.True(Active("loadingScreenObject"));
        Do("wait 1.1");
        Assert.False(Active("loadingScreenObject"));
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.4f, Find("volumeSilder_ref").GetComponent<Slider>().value);
        Assert.Equal(1f, Find("musicSilder_ref").GetComponent<Slider>().value);
        Assert.Equal("mmSound", Find("SoundManager/Music").GetComponent<AudioSource>().clip.name);
        Assert.False(Find("RemoveAdsButton").activeSelf);
        Assert.False(Find("doubletimeButton_Inapp").GetComponent<Button>().interactable);
        Assert.True(Find("removedamageButton_Inapp").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ComingBackFromALevelOpensLevelSelection()
    {
        // This pref sends the launch straight to level selection. The key is still present after
        // 0.1 seconds and is deleted within the following two seconds.
        PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
        Launch();
        Do("wait 0.1");
        Assert.True(Active("level_selection"));
        Assert.True(PlayerPrefs.HasKey(GameConstant.Going_MainMenuPrefs));
        Do("wait 2");
        Assert.False(PlayerPrefs.HasKey(GameConstant.Going_MainMenuPrefs));
    }

    [Fact]
    public void LevelSelectionOpensTheUnlockedLevels()
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 3);
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton");
        Assert.True(Active("level_selection"));
        Assert.False(Active("main_menu_screen") || Active("liveMenu") || Active("city"));
        // With three levels unlocked, the level strip sits at x = -600, button 3 is open and
        // button 4 is locked. After Escape returns to the main menu, LevelModeActive is shown
        // writing 0 back to the mode pref even though it held 1.
        Assert.Equal(-600f, Find("levelParent").transform.localPosition.x);
        Assert.False(Find("LevelButton3/Lock").activeSelf);
        Assert.True(Find("LevelButton4/Lock").activeSelf);
        Assert.True(Active("unlockAllButton"));
        Do("key Escape");
        Assert.False(Active("level_selection"));
        Assert.True(Active("main_menu_screen"));
        PlayerPrefs.SetInt(GameConstant.ModePref, 1);
        Do("click Menus_Script_Handler.LevelModeActive");
        Assert.True(Active("level_selection"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstant.ModePref));
    }

    [Fact]
    public void OnlyAnOpenLevelStarts()
    {
        Launch();
        // Only level 1 is open on fresh prefs, so asking for level 2 leaves the main menu loaded.
        // Level 1 then loads and records its number in selectedLevel_Prefs.
        Do("wait 2.5", "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel 2");
        Assert.Equal("Main_Menu", Engine.activeScene);
        Do("click Menus_Script_Handler.PlayLevel 1");
        Assert.Equal("Level1", Engine.activeScene);
        Assert.Equal(1, Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
        Assert.True(Active("Level1"));
    }

    [Fact]
    public void SettingsQualityAndVolumes()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.settingsDialoug true");
        Assert.True(Active("settings_Dialoug"));
        // The buttons pass 2 and 4, but the engine quality read back is one higher, 3 and 5. Each
        // press turns its own button sprite on and the others off.
        Do("click Menus_Script_Handler.changeQuality_Settings 2");
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal("mediumButton_ON", Find("mediumButton").GetComponent<Image>().sprite.name);
        Assert.Equal("lowButton_OFF", Find("lowButton").GetComponent<Image>().sprite.name);
        Do("click Menus_Script_Handler.changeQuality_Settings 3", "click Menus_Script_Handler.changeQuality_Settings 4");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal("highButton_ON", Find("highButton").GetComponent<Image>().sprite.name);
        // Both sliders are set before the dialog closes. Afterwards the listener, the music
        // source, the slider and both saved prefs all hold the chosen values.
        Do("click SoundManager_Script.set_AudioListinerVolume 0.3", "click SoundManager_Script.set_AudioListinerMusic 0.6",
           "click Menus_Script_Handler.settingsDialoug false");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.6f, Find("SoundManager/Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, Find("musicSilder_ref").GetComponent<Slider>().value);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("savedVolume"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("savedMusicVolume"));
        Assert.False(Active("settings_Dialoug"));
    }

    [Fact]
    public void RateUsAndLinks()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.RateUsDialgueActive");
        Assert.True(Active("rateusdialogue"));
        // Printed redirects Console.Out only while these clicks run. Each outside action, such as
        // mail, a store page, links or analytics, is checked by the line it prints.
        string printed = Printed("click Menus_Script_Handler.dont_like_rate", "click Menus_Script_Handler.rateUSButton",
            "click Menus_Script_Handler.visitFacebook", "click Menus_Script_Handler.privacyButton_Click", "click Menus_Script_Handler.OnSignInEventSuccess");
        Assert.False(Active("rateusdialogue"));
        Assert.Contains("[mail] feedback to support@studio.example", printed);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.cargo.truck", printed);
        Assert.Contains("[url] https://facebook.example/game", printed);
        Assert.Contains("[url] https://studio.example/privacy-policy", printed);
        Assert.Contains("[analytics] achievement button clicked", printed);
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing()
    {
        Launch();
        // None of the unpaid store clicks, restore included, may add a pref. The only keys left
        // are the two volume prefs written at launch.
        Do("wait 2.5", "click Menus_Script_Handler.StoreActiveButton", "click Menus_Script_Handler.RemoveAdsButtonPressed",
           "click Menus_Script_Handler.unlockAllLevelsButtonPressed", "click Menus_Script_Handler.UnlockAllButtonPressed",
           "click Menus_Script_Handler.RemoveDamageClick", "click Menus_Script_Handler.DoubleTimeClicked", "click Menus_Script_Handler.RestoreButtonClick");
        Assert.True(Active("Store_Dialoug"));
        Assert.True(Live<Menus_Script_Handler>().RemoveAdsButton.activeSelf);
        Assert.Equal("savedMusicVolume savedVolume", string.Join(" ", System.Linq.Enumerable.OrderBy(PlayerPrefs.All.Keys, k => k)));
        Do("click Menus_Script_Handler.StoreDeActiveButton");
        Assert.False(Active("Store_Dialoug"));
    }

    [Fact]
    public void PaidPurchasesUnlock()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton");
        // Payment is enabled after level selection opens, so the lock icons and unlock buttons on
        // that screen can be seen changing.
        GSSInAppPurchases.paidForTests = true;
        Do("click Menus_Script_Handler.RemoveAdsButtonPressed");
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.False(Find("removeadsButton_Inapp").GetComponent<Button>().interactable);
        Do("click Menus_Script_Handler.unlockAllLevelsButtonPressed");
        Assert.False(Find("LevelButton15/Lock").activeSelf);
        Assert.False(Live<Menus_Script_Handler>().unlockAllButton.activeSelf || Active("rewardedAdsButton"));
        Do("click Menus_Script_Handler.RemoveDamageClick");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveDamage"));
        Do("click Menus_Script_Handler.DoubleTimeClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("DoubleTime"));
        Do("click Menus_Script_Handler.UnlockAllButtonPressed");
        Assert.Equal(1, PlayerPrefs.GetInt("unLockBike4"));
        Assert.Equal(1, PlayerPrefs.GetInt("unLockTruck3"));
        Assert.False(Active("Unlockeverything_button"));
    }

    [Fact]
    public void RewardedVideoOpensOneMoreLevel()
    {
        // Starting from 14 open levels, one rewarded ad opens the 15th. With every level open,
        // both the unlock-all and rewarded buttons hide.
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 14);
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.showRewardedAd");
        Assert.Equal(15, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Assert.False(Find("LevelButton15/Lock").activeSelf);
        Assert.False(Live<Menus_Script_Handler>().unlockAllButton.activeSelf || Active("rewardedAdsButton"));
    }

    [Fact]
    public void ExitRewardAddsXpAndOpensTheGarage()
    {
        PlayerPrefs.SetInt("XP", 5000);
        Launch();
        // At 0.55 seconds after the claim, the menu's xp field reads 1000 and the garage is still
        // closed. A second later the garage shows and the pref has gone from 5000 to 7000. The
        // garage text shows that total with group separators after a leading space.
        Do("wait 2.5", "click Menus_Script_Handler.RewardExitClame", "wait 0.55");
        Assert.Equal(1000, Live<Menus_Script_Handler>().xp);
        Assert.False(Active("garage"));
        Do("wait 1");
        Assert.True(Active("garage"));
        Assert.Equal(7000, PlayerPrefs.GetInt("XP"));
        Assert.Equal(" " + 7000.ToString("n0"), Find("XPText_garage").GetComponent<Text>().text);
        Assert.Contains("[ads] exit ad", Printed("click Menus_Script_Handler.RewardExitDialogueClose"));
    }

    [Fact]
    public void GarageReplacesTheMenu()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.VehicleSelection");
        Assert.True(Active("vehicleSelection") && Active("garage"));
        Assert.False(Active("main_menu_screen") || Active("liveMenu") || Active("city"));
    }

    [Fact]
    public void LiveMenuPlaysCarThenPlanes()
    {
        Launch();
        Do("wait 1.1");
        Assert.True(Active("liveMenu/car"));
        // The car shows first and is replaced by the plane animation about 14 seconds after
        // launch. Two seconds later the flying plane appears with its own sound. Opening level
        // selection and going back resets the scene to the static plane.
        Do("wait 13");
        Assert.True(Active("liveMenu/staticPlaneAnim"));
        Assert.False(Active("liveMenu/car") || Active("liveMenu/staticPlane"));
        Do("wait 2");
        Assert.True(Active("liveMenu/flyingPlane"));
        Assert.False(Active("liveMenu/staticPlaneAnim"));
        Assert.Equal("planeFlying", Find("SoundManager").GetComponent<AudioSource>().clip.name);
        Do("click Menus_Script_Handler.playButton", "click Menus_Script_Handler.backButton");
        Assert.True(Active("liveMenu/staticPlane"));
        Assert.False(Active("liveMenu/flyingPlane") || Active("liveMenu/car"));
    }

    [Fact]
    public void CoinStore()
    {
        Launch();
        var store = MyStoreHandler.myStoreInstance;
        // At 700 coins product 0 can be bought and product 1 cannot, and the balance still reads
        // 700 after an ad shown before loadStore. The ads shown once the store is loaded and after
        // disabling it bring the total to 800. Unpaid pack 2 only closes the sheet. Paid packs 3
        // and 5 together add 5000 and set the Car4 pref.
        store.setTotalCoins(700);
        Assert.True(store.buyProduct(0));
        Assert.False(store.buyProduct(1));
        Do("click MyStoreHandler.showRewardedAd");
        Assert.Equal(700, store.getTotalCoins());
        Do("click Menus_Script_Handler.loadStore", "click MyStoreHandler.showRewardedAd", "click MyStoreHandler.disableStore", "click MyStoreHandler.showRewardedAd");
        Assert.Equal(800, store.getTotalCoins());
        store.inAppSheet.SetActive(true);
        Do("click MyStoreHandler.buyInApp 2");
        Assert.False(store.inAppSheet.activeSelf);
        Assert.Equal(800, store.getTotalCoins());
        GSSInAppPurchases.paidForTests = true;
        Do("click MyStoreHandler.buyInApp 3", "click MyStoreHandler.buyInApp 5");
        Assert.Equal(5800, store.getTotalCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("Car4"));
    }
}
