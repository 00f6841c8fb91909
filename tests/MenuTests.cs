using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void M1_MenuOpensWithSavedSettings()
    {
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
    public void M1_ComingBackFromALevelOpensLevelSelection()
    {
        PlayerPrefs.SetString(GameConstant.Going_MainMenuPrefs, "Yes");
        Launch();
        Do("wait 0.1");
        Assert.True(Active("level_selection"));
        Assert.True(PlayerPrefs.HasKey(GameConstant.Going_MainMenuPrefs));
        Do("wait 2");
        Assert.False(PlayerPrefs.HasKey(GameConstant.Going_MainMenuPrefs));
    }

    [Fact]
    public void M2_LevelSelectionOpensTheUnlockedLevels()
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 3);
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton");
        Assert.True(Active("level_selection"));
        Assert.False(Active("main_menu_screen") || Active("liveMenu") || Active("city"));
        Assert.Equal(-600f, Find("levelParent").transform.localPosition.x);
        Assert.False(Find("LevelButton3/Lock").activeSelf);
        Assert.True(Find("LevelButton4/Lock").activeSelf);
        Assert.True(Active("unlockAllButton"));
        Do("key Escape");
        Assert.False(Active("level_selection"));
        Assert.True(Active("main_menu_screen"));
    }

    [Fact]
    public void M3_OnlyAnOpenLevelStarts()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton", "click Menus_Script_Handler.PlayLevel 2");
        Assert.Equal("Main_Menu", Engine.activeScene);
        Do("click Menus_Script_Handler.PlayLevel 1");
        Assert.Equal("Level1", Engine.activeScene);
        Assert.Equal(1, Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
        Assert.True(Active("Level1"));
    }
}
