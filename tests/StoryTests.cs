/*
 * Plays the first-game tutorial, story unlocks, the escape through the paper and the book that
 * follows it. Tap is a press and release at one DrawPanel point. WaitForGuide waits for a guide
 * line by its opening characters and checks that play is paused while it shows. Escape plays a
 * story game up to the desktop, so that the book tests can start there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs G8 to G11: the tutorial, story unlocks, the escape and the book.</summary>
public class StoryTests : SceneTest
{
    static void Tap() { Run("press DrawPanel 600 300", "release DrawPanel 600 300"); }

    /// <summary>
    /// Waits up to 15 seconds for the guide line, then checks its start and that the game is
    /// paused.
    /// </summary>
    static void WaitForGuide(string start)
    {
        Assert.NotNull(WaitFor(g => g.name == "GuideText", 15));
        Assert.StartsWith(start, TextOf("GuideText"));
        Assert.False(Game.Instance.GetGameState());
    }

    /// <summary>Plays a story game to the boundary, fills the sprint bar, breaks the paper and lands.</summary>
    static void Escape()
    {
        // Waits up to 500 seconds for Boundary. The first collision starts the sprint, ten taps
        // fill it, and the second collision breaks through. It then waits up to 40 seconds for the
        // desktop.
        StartGame();
        Assert.NotNull(WaitFor(g => g.name == "Boundary", 500));
        Run("wait 3", "collide Role Boundary");
        for (int i = 0; i < 10; i++) Tap();
        Run("collide Role Boundary");
        Assert.NotNull(WaitFor(g => g.name == "Desktop", 40));
        Run("wait 2");
    }

    [Fact]
    public void FirstGamePlaysTheTutorialStepByStep()
    {
        // Fresh prefs leave the tutorial undone, so the boost button starts hidden.
        Run("wait 1.2", "click StoryBtn", "wait 0.1", "click SkipAnimBtn");
        Assert.False(Shown("AddSpeedBtn"));
        WaitForGuide("*用手指画出点线让球躲避障碍");
        // Drawing a line answers the first step: play resumes and the guide hides.
        Run("press DrawPanel 300 300", "drag DrawPanel 340 310", "release DrawPanel 340 310");
        Assert.True(Game.Instance.GetGameState());
        Assert.False(Shown("GuideText"));
        WaitForGuide("*点击 加速按钮");
        Run("click AddSpeedBtn");
        WaitForGuide("*点击 清除按钮");
        Run("click ClearLineBtn");
        WaitForGuide("*画线会消耗能量");
        Tap();
        WaitForGuide("*五角星可以让球暴走");
        // The guide state becomes true only when the last step is tapped away.
        Assert.False(Base.Instance.GetGuideState());
        Tap();
        Assert.True(Game.Instance.GetGameState());
        Assert.True(Base.Instance.GetGuideState());
    }

    [Fact]
    public void ATutorialStepEndsOnlyOnItsOwnAction()
    {
        Run("wait 1.2", "click StoryBtn", "wait 0.1", "click SkipAnimBtn");
        WaitForGuide("*用手指");
        // A bare tap counts as drawing for the first step.
        Tap();
        WaitForGuide("*点击 加速按钮");
        Assert.False(Shown("ClearLineBtn"));
        // A tap during the boost step does not end it, even after a second.
        Tap();
        Run("wait 1");
        WaitForGuide("*点击 加速按钮");
        Run("click AddSpeedBtn");
        WaitForGuide("*点击 清除按钮");
        Tap();
        // Clicking boost does not end the clear step.
        Run("wait 1.5", "click AddSpeedBtn");
        WaitForGuide("*点击 清除按钮");
        Run("click ClearLineBtn");
        WaitForGuide("*画线会消耗能量");
        // Neither button ends the ink step.
        Run("wait 1.5", "click AddSpeedBtn", "click ClearLineBtn");
        WaitForGuide("*画线会消耗能量");
    }

    [Fact]
    public void TheTutorialIsSkippedOnceDone()
    {
        StartGame();
        Assert.True(Shown("AddSpeedBtn"));
        Assert.True(Shown("ClearLineBtn"));
        // Once the tutorial is done, no guide appears within 20 seconds and RunState stays false.
        Assert.Null(WaitFor(g => g.name == "GuideText", 20));
        Assert.False(GuideScript.Instance.RunState);
    }

    [Fact]
    public void StoryDistanceUnlocksDoodlingsForTheHandbookAndEndless()
    {
        StartGame();
        // 37 seconds reaches 2191 to 2554 cm. Doodling_2 is unlocked and Doodling_3 is not, and
        // the handbook locks agree.
        Run("wait 37");
        Assert.InRange(Distance(), 2191, 2554);
        Assert.True(Base.Instance.GetDoodlingState("Doodling_2"));
        Assert.False(Base.Instance.GetDoodlingState("Doodling_3"));
        Run("click MenuBtn", "click Btn_BackHome", "wait 0.1", "click HandbookBtn");
        Transform[] items = Find("Container").transform.Cast<Transform>().ToArray();
        Assert.False(items[2].GetComponent<HandBookItem>().LockObj.activeSelf);
        Assert.True(items[3].GetComponent<HandBookItem>().LockObj.activeSelf);
        Run("click CloseBtn", "click EndlessBtn", "wait 0.1");
        Assert.Equal(Base.Endless, Base.Instance.GameMode);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheBallBreaksThePaperAndEscapesToTheDesktop()
    {
        StartGame();
        Assert.NotNull(WaitFor(g => g.name == "Boundary", 500));
        // The last obstacle, Doodling_29, is on screen when the boundary arrives.
        Assert.True(Shown("Doodling_29(Clone)"));
        // The first collision pauses play, hides GameUI and shows an empty sprint bar with its
        // tip.
        Run("wait 3", "collide Role Boundary", "wait 0.5");
        int distance = Distance();
        Assert.Equal(0, Fill("Sprint"));
        Assert.True(Shown("SprintTip"));
        Assert.False(Shown("GameUI"));
        Assert.False(Game.Instance.GetGameState());
        // The first tap resumes play, hides the tip and fills 0.1, so ten taps fill the bar.
        Tap();
        Assert.True(Game.Instance.GetGameState());
        Assert.False(Shown("SprintTip"));
        Assert.Equal(0.1f, Fill("Sprint"), 4);
        for (int i = 0; i < 9; i++) Tap();
        // The second collision breaks the paper. Distance stays frozen, the role is lifted above y
        // 30, and no stars are given yet.
        Run("collide Role Boundary", "wait 0.5");
        Assert.Equal(distance, Distance());
        Assert.True(Shown("_Broken"));
        Assert.False(Shown("Sprint"));
        Assert.True(Find("Role").transform.localPosition.y > 30);
        Assert.Equal(0, Base.Instance.GetGameStarCount());

        // The 20-star reward comes with Flee0, along with the splash sprite and the new music.
        Assert.NotNull(WaitFor(g => g.name == "Flee0", 20));
        Assert.Equal("SplashDownSprite", Find("Role").GetComponent<Image>().sprite.name);
        Assert.Equal(20, Base.Instance.GetGameStarCount());
        Assert.Equal("Music_xingguangshanshan", Music());
        Assert.NotNull(WaitFor(g => g.name == "Desktop", 20));
        Assert.True(Shown("BookBtn"));
    }

    [Fact]
    public void TheBookPagesThroughEveryDoodling()
    {
        Escape();
        Run("click BookBtn");
        Assert.True(Shown("HomePage"));
        // Next from the home page opens doodling 0. Its image starts transparent, and its title is
        // fully shown after 1.1 seconds.
        Run("click NextBtn");
        Assert.False(Shown("HomePage"));
        Assert.Equal("黑夜", TextOf("_title"));
        Assert.Equal("1095cm", TextOf("_distance"));
        Assert.StartsWith("一到晚上", TextOf("_desc"));
        Assert.Equal("Doodling_0", Find("_img").GetComponent<Image>().sprite.name);
        Assert.Equal(0, Find("_img").GetComponent<Image>().color.a);
        Run("wait 1.1");
        Assert.True(Find("_title").GetComponent<Text>().color.a >= 1);
        // 29 more clicks reach the last doodling. One more opens SuccessPage, and Pre goes back.
        for (int i = 0; i < 29; i++) Run("click NextBtn");
        Assert.Equal("回忆", TextOf("_title"));
        Assert.Equal("29200cm", TextOf("_distance"));
        Run("click NextBtn");
        Assert.True(Shown("SuccessPage"));
        Run("click PreBtn");
        Assert.False(Shown("SuccessPage"));
        Assert.Equal("回忆", TextOf("_title"));
        Run("click HomeBtn", "wait 0.1");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PagingPastEitherEndOfTheBook()
    {
        Escape();
        Run("click BookBtn");
        // 31 clicks reach SuccessPage: one to page 0, 29 to page 29 and one more. A further Next
        // stays there and plays no sound.
        for (int i = 0; i < 31; i++) Run("click NextBtn");
        Engine.SoundsPlayed.Clear();
        Run("click NextBtn");
        Assert.True(Shown("SuccessPage"));
        Assert.Empty(Engine.SoundsPlayed);
        Run("click PreBtn");
        Assert.Equal("回忆", TextOf("_title"));

        // Pre on the home page closes the Book. Reopening it starts again at the home page.
        Run("click CloseBtn", "click BookBtn", "click PreBtn");
        Assert.False(Shown("Book"));
        Run("click BookBtn");
        Assert.True(Shown("HomePage"));
        Run("click NextBtn");
        Assert.Equal("黑夜", TextOf("_title"));
    }
}
