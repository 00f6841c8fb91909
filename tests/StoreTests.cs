/*
 * Checks that buying coin store item 1 from the level menu, with purchases marked paid, saves 11
 * unlocked levels and unlocks button 11 while 12 stays locked.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void CoinStoreLevelPurchaseOpensTheLevelsThroughTheMenu()
    {
        Launch();
        Do("wait 2.5", "click Menus_Script_Handler.playButton");
        GSSInAppPurchases.paidForTests = true;
        Do("click MyStoreHandler.buyInApp 1");
        Assert.Equal(11, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref));
        Assert.False(Find("LevelButton11/Lock").activeSelf);
        Assert.True(Find("LevelButton12/Lock").activeSelf);
    }
}
