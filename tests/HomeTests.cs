/*
 * Checks the Main and Home scenes: the hand-off from Main to Home after about a second, the mode
 * buttons and the Endless lock, the help panel, the handbook, the star shop and its boost
 * countdown, the cat's lines and the HUD menu. Most tests wait 1 to 1.2 seconds to reach Home
 * before acting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs H1 to H8: Main and Home.</summary>
public class HomeTests : SceneTest
{
    [Fact]
    public void StartsOnMainThenLoadsHomeWithItsMusic()
    {
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Run("wait 0.9");
        // Main is still active at 0.9 seconds and has been replaced by Home by 1.1.
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.Equal("Music_Tomorrow", Music());
        // The HUD object in the scene is the one that HUDScript.Instance holds.
        Assert.Contains(Engine.Objects, g => g.name == "HUD" && g.GetComponent<HUDScript>() == HUDScript.Instance);
        Assert.NotNull(PopupScript.Instance);
    }

    [Fact]
    public void StoryButtonStartsAStoryGame()
    {
        Run("wait 1.2");
        // The mode is preset to Endless, so StoryBtn has to switch it back to Story.
        Base.Instance.GameMode = Base.Endless;
        Run("click StoryBtn", "wait 0.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(Base.Story, Base.Instance.GameMode);
    }

    [Fact]
    public void EndlessOpensOnlyOnceDoodling0IsUnlocked()
    {
        // With nothing unlocked, Endless shows a popup and stays on Home. The popup is gone within
        // 2.5 seconds.
        Run("wait 1.2", "click EndlessBtn", "wait 0.1");
        Assert.Equal("先玩故事模式解锁一些图鉴吧~", TextOf("PopupText"));
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Run("wait 2.5");
        Assert.False(Shown("PopupText"));

        // Unlocking 1095 cm is enough for Endless to load the Game scene.
        Base.Instance.IsUnlockDistance(1095);
        Run("click EndlessBtn", "wait 0.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(Base.Endless, Base.Instance.GameMode);
    }

    [Fact]
    public void HelpPanelOpensAndATapClosesIt()
    {
        Run("wait 1.2");
        // Earlier sounds are cleared, so the check sees exactly one pop from the help click.
        Engine.SoundsPlayed.Clear();
        Run("click HelpBtn");
        Assert.True(Shown("HelpPanel"));
        Assert.Equal(new[] { "Sound_pop" }, Engine.SoundsPlayed);
        Run("click HelpPanel");
        Assert.False(Shown("HelpPanel"));
    }

    [Fact]
    public void HandbookListsEveryDoodlingUnlockedOrWithItsDistance()
    {
        Run("wait 1");
        // 1100 cm unlocks only the first of the 30 entries. Later entries show the distance they
        // need: item 1 needs 1460 and the last needs 29200.
        Base.Instance.IsUnlockDistance(1100);
        Run("wait 0.2");
        Assert.False(Shown("HandbookCanvas"));
        Run("click HandbookBtn");
        HandBookItem[] items = Find("Container").transform.Cast<Transform>().Select(t => t.GetComponent<HandBookItem>()).ToArray();
        Assert.Equal(30, items.Length);
        Assert.False(items[0].LockObj.activeSelf);
        Assert.Equal("黑夜", items[0]._name.text);
        Assert.Equal("Doodling_0", items[0]._img.sprite.name);
        Assert.True(items[1].LockObj.activeSelf);
        Assert.Equal("逃离1460CM 解锁", items[1]._distanceText.text);
        Assert.Equal("逃离29200CM 解锁", items[29]._distanceText.text);
        Run("click CloseBtn");
        Assert.False(Shown("HandbookCanvas"));
    }

    [Fact]
    public void ShopSellsBoostsAndRevivesForStars()
    {
        Run("wait 1");
        Base.Instance.SetGameStarCount(30);
        Run("wait 0.2", "click OpenBtn", "wait 0.1");
        Assert.Equal("30", TextOf("GameStarText"));
        Assert.Equal("0", TextOf("LuckDrawText_3"));

        // From 30 stars, the boost costs 5 and starts a five-minute countdown, which may already
        // read 04:59. The revive costs 20, leaving 5.
        Run("click BuyInvBtn", "wait 0.1");
        Assert.Equal(25, Base.Instance.GetGameStarCount());
        Assert.Contains(TextOf("LuckDrawText_1"), new[] { "05:00", "04:59" });
        Assert.Equal("超级暴走", TextOf("PopupText"));
        Assert.Equal("+05:00", TextOf("AddInvText"));
        Run("click BuyReviveBtn", "wait 0.1");
        Assert.Equal(5, Base.Instance.GetGameStarCount());
        Assert.Equal(1, Base.Instance.GetReviveCount());
        Assert.Equal("1", TextOf("LuckDrawText_3"));

        // Conversion fails with a popup, charges nothing and is marked cancelled.
        Run("click BuyConversionBtn", "wait 0.1");
        Assert.Equal("五角星数量不够哦!", TextOf("PopupText"));
        Assert.Equal(5, Base.Instance.GetGameStarCount());
        Assert.True(Base.Instance.IsCancelAddConversion());

        Run("click CloseBtn");
        Assert.False(Shown("Page"));
        // In the game, the owned boost's icon is shown and the conversion icon is hidden.
        Run("click StoryBtn", "wait 0.1");
        Assert.Contains(Engine.Objects, g => g.name == "SkinIcon_Inv" && g.activeSelf);
        Assert.Contains(Engine.Objects, g => g.name == "SkinIcon_Conversion" && !g.activeSelf);
    }

    [Fact]
    public void ABoostBoughtAgainLengthensItsOneCountdown()
    {
        Run("wait 1");
        Base.Instance.SetGameStarCount(15);
        // Two buys from 15 stars stack into a single 10:00 countdown.
        Run("wait 0.2", "click OpenBtn", "click BuyInvBtn", "click BuyInvBtn", "wait 1.1");
        Assert.Contains(TextOf("LuckDrawText_1"), new[] { "10:00", "09:59" });

        // The page closed, the boost ended: a new buy starts the countdown again.
        Run("click CloseBtn");
        // Clearing the stored boost time makes the next buy start again from 05:00.
        PlayerPrefs.SetString("InvTime", "0");
        Run("click OpenBtn", "click BuyInvBtn", "wait 1.1");
        Assert.Contains(TextOf("LuckDrawText_1"), new[] { "05:00", "04:59" });
    }

    [Fact]
    public void CatSaysItsThreeLinesThenStartsOver()
    {
        Run("wait 1.2");
        Assert.False(Shown("_text"));
        // Each click shows the next line. After the third line, a click hides the bubble, and the
        // next click starts over.
        Run("click Cat");
        Assert.Equal("哈喽~我是瑾！", TextOf("_text"));
        Run("click Cat", "click Cat");
        Assert.Equal("你们也要加油哦~", TextOf("_text"));
        Run("click Cat");
        Assert.False(Shown("_text"));
        Run("click Cat");
        Assert.Equal("哈喽~我是瑾！", TextOf("_text"));
    }

    [Fact]
    public void MenuShowsTheHudAndGoesBackHome()
    {
        // On Home the menu shows Continue but no mode text. In a game it shows the story mode, and
        // going back home hides it.
        Run("wait 1.2", "click MenuBtn");
        Assert.True(Shown("Btn_Continue"));
        Assert.False(Shown("GameModeText"));
        Run("click Btn_Continue");
        Assert.False(Shown("Btn_Continue"));

        StartGame();
        Run("click MenuBtn");
        Assert.Equal("故事模式", TextOf("GameModeText"));
        Run("click Btn_BackHome", "wait 0.1");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.False(Shown("Btn_Continue"));
    }
}
