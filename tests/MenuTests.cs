/*
 * Checks the menu scene through the test host: coin and record display, the coin cheat, the reset
 * switch, opening and closing the shop, starting the game, and buying and selecting tanks. Each
 * test seeds PlayerPrefs, starts the menu, sends messages to named objects and reads back texts,
 * images, animators and the saved values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void CoinsAreShownAndCheatAddsFiveHundred()
    {
        PlayerPrefs.SetInt("Coins", 40);
        Scenes.Start("Menu");
        Run("frames 1");
        Assert.Equal("40", Get<Text>("Coins").text);
        // Cheat must add 500 coins, shown after a frame and saved.
        Run("send Canvas Cheat", "frames 1");
        Assert.Equal("540", Get<Text>("Coins").text);
        Assert.Equal(540, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void SavedRecordsAreShown()
    {
        PlayerPrefs.SetInt("Score", 730);
        PlayerPrefs.SetInt("BestWave", 4);
        Scenes.Start("Menu");
        Run("frames 1");
        Assert.Equal("730", Get<Text>("BestScore").text);
        Assert.Equal("4", Get<Text>("BestWave").text);
        Assert.Equal(730, Scenes.MainVar.BestScore);
    }

    [Fact]
    public void ResetSetsCoinsAndBestScore()
    {
        PlayerPrefs.SetInt("Coins", 999);
        PlayerPrefs.SetInt("Score", 50);
        Scenes.Start("Menu");
        // Turning on the Reset object must set the coins to 100 and the best score to 0.
        Run("active Reset on", "frames 1");
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Assert.Equal("100", Get<Text>("Coins").text);
    }

    [Fact]
    public void ShopOpensClosesAndStartsTheGame()
    {
        Scenes.Start("Menu");
        // StopAnim turns the panel's animator off; closing the shop must hide the panel and turn
        // it back on.
        Run("send ShopPanel OpenShop true", "frames 1", "send ShopPanel StopAnim");
        Assert.True(Find("ShopPanel").activeSelf);
        Assert.False(Get<Animator>("ShopPanel").enabled);
        Run("send ShopPanel OpenShop false");
        Assert.False(Find("ShopPanel").activeSelf);
        Assert.True(Get<Animator>("ShopPanel").enabled);
        Run("send ShopPanel StartGame", "frames 1");
        Assert.Null(Find("ShopPanel"));
        Assert.NotNull(Get<Controls>("Main Camera"));
    }

    [Fact]
    public void LockedTankIsBoughtOnlyWhenCoinsReachItsPrice()
    {
        PlayerPrefs.SetInt("Coins", 150);
        Scenes.Start("Menu");
        // With 150 coins Tank1 stays locked: no coins are spent and its second child stays shown.
        Run("send ShopPanel OpenShop true", "frames 1", "send Tank1 Action");
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.True(Find("Tank1").transform.GetChild(1).gameObject.activeSelf);

        // After Cheat the coins are 650; buying costs 200, leaving 450. It saves Tank1 as owned
        // and swaps the two children, but does not select the tank.
        Run("send Canvas Cheat", "send Tank1 Action");
        Assert.Equal(450, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("450", Get<Text>("Coins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("Tank1"));
        Assert.True(Get<Lock>("Tank1").Unlock);
        Assert.True(Find("Tank1").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Find("Tank1").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Selected"));
    }

    [Fact]
    public void OwnedTankIsSelectedAndTakesTheHighlight()
    {
        PlayerPrefs.SetInt("Tank1", 1);
        Scenes.Start("Menu");
        Run("send ShopPanel OpenShop true", "frames 1");
        // Owned tanks are highlighted by turning on their gun animator; selecting Tank1 moves the
        // highlight and the tint from Tank0.
        Assert.True(Get<Lock>("Tank0").GunAnimator.enabled);
        Run("send Tank1 Action");
        Assert.Equal(1, PlayerPrefs.GetInt("Selected"));
        Assert.True(Get<Lock>("Tank1").GunAnimator.enabled);
        Assert.Equal(154 / 255f, Get<Image>("Tank1").color.g, 3);
        Assert.False(Get<Lock>("Tank0").GunAnimator.enabled);
        Assert.Equal(154 / 255f, Get<Image>("Tank0").color.r, 3);
    }

    [Fact]
    public void SavedChoiceOfATankNotOwnedFallsBackToTankZero()
    {
        PlayerPrefs.SetInt("Selected", 2);
        Scenes.Start("Menu");
        Run("send ShopPanel OpenShop true", "frames 1");
        // A saved choice of a tank not owned is reset to 0 when the shop opens, and Tank0 takes
        // the highlight.
        Assert.Equal(0, PlayerPrefs.GetInt("Selected"));
        Assert.True(Get<Lock>("Tank0").GunAnimator.enabled);
        Assert.False(Get<Lock>("Tank2").GunAnimator.enabled);
        Assert.Equal(154 / 255f, Get<Image>("Tank2").color.b, 3);
    }
}
