/*
 * Drives the Game scene through scripted input and checks what the player sees: the intro, map
 * scrolling and speed-up, obstacle choice, drawing and its ink budget, the boost, props, revive,
 * settlement, pause and background sizing. Each test starts from the clean state SceneTest sets
 * up. Most tests reach play through StartGame, which marks the tutorial done and skips the intro.
 * Distance is read from the on-screen text, and normal play adds 60 cm per second. Ink is a
 * 400-point budget shown as the HeartImg fill, so one point is 1/400 of the bar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs G1 to G7 and G12: play in the Game scene.</summary>
public class GameTests : SceneTest
{
    /// <summary>
    /// Local x of a named object, used to see the Eraser fall back during a boost.
    /// </summary>
    static float X(string name) { return Find(name).transform.localPosition.x; }

    /// <summary>
    /// Without a skip, Role and GameUI stay hidden while the role image fills in. The first WaitFor
    /// catches the fill partway (below 1). By the time GameUI appears, the fill is complete, the
    /// pencil and skip button are gone and play is running.
    /// </summary>
    [Fact]
    public void IntroDrawsTheRoadAndTheBallThenStartsPlay()
    {
        Base.Instance.SetGuideState(true);
        Run("wait 1.2", "click StoryBtn", "wait 0.1");
        Assert.False(Shown("GameUI"));
        Assert.False(Shown("Role"));
        Assert.True(Shown("SkipAnimBtn"));
        Assert.NotNull(WaitFor(g => g.name == "Role" && g.GetComponent<Image>().fillAmount < 1, 15));
        Assert.NotNull(WaitFor(g => g.name == "GameUI", 15));
        Assert.Equal(1, Fill("Role"));
        Assert.False(Shown("Pencil"));
        Assert.False(Shown("SkipAnimBtn"));
        // Either of the two tracks is accepted.
        Assert.Contains(Music(), new[] { "Music_Wef", "Music_HeroImmortal" });
        Assert.True(Game.Instance.GetGameState());
    }

    [Fact]
    public void SkipGoesStraightToPlay()
    {
        Base.Instance.SetGuideState(true);
        // The skip comes 0.5 seconds into the intro and leads straight to a full role and visible
        // GameUI.
        Run("wait 1.2", "click StoryBtn", "wait 0.5", "click SkipAnimBtn");
        Assert.True(Shown("GameUI"));
        Assert.Equal(1, Fill("Role"));
        Assert.False(Shown("Pencil"));
        Run("wait 1");
        // One second at 60 cm per second gives about 60, hence the 55 to 65 window.
        Assert.InRange(Distance(), 55, 65);
    }

    [Fact]
    public void TheMapScrollsMakesRoadAndSpeedsUpWithDistance()
    {
        StartGame();
        // Waits up to 30 seconds for the first obstacle, whose name starts with "Doodling_0(", so
        // that blocks are already laid.
        Assert.NotNull(WaitFor(g => g.name.StartsWith("Doodling_0("), 30));
        Transform block = Find("Block(Clone)").transform;
        float x = block.localPosition.x;
        // Over one frame a block moves left by exactly 3 units at the starting speed, compared to
        // three decimals.
        Host.Wait(Host.FrameTime);
        Assert.Equal(-3f, block.localPosition.x - x, 3);
        Assert.InRange(Count("Block(Clone)"), 10, 40);

        // After 85 more seconds the distance is past 5000 cm, and the same one-frame step grows
        // from 3 to 3.2 units.
        Host.Wait(85);
        Assert.InRange(Distance(), 5001, 5600);
        // Counts every block in Engine.Objects, without the activeInHierarchy filter that Count
        // uses, so the upper bound is wider.
        Assert.InRange(Engine.Objects.Count(g => g.name == "Block(Clone)"), 10, 60);
        block = Find("Block(Clone)").transform;
        x = block.localPosition.x;
        Host.Wait(Host.FrameTime);
        Assert.Equal(-3.2f, block.localPosition.x - x, 3);

        // The trap1 top borders keep room above the 80-unit gap whatever the random height.
        Trap1 trap1 = Game.Instance.Trap1Prefab.GetComponent<Trap1>();
        // SetSize picks a random height, so each of 100 draws is checked against the 20 to 360
        // bounds.
        for (int i = 0; i < 100; i++)
        {
            trap1.SetSize(400);
            Assert.InRange(trap1.UpLeftTopBox.size.y, 20, 360);
        }
    }

    [Fact]
    public void ObstaclesFollowTheStoryBandsAndTheEndlessUnlocks()
    {
        StartGame();
        // Snapshot of the obstacle list, so that each Create result can be turned into an index.
        GameObject[] obs = ObstacleScript.Instance.Obs.ToArray();
        // Early in a story run, every one of 20 picks is the first obstacle.
        for (int i = 0; i < 20; i++) Assert.Same(obs[0], ObstacleScript.Instance.Create());
        Run("wait 19");
        // 19 seconds at 60 cm per second is about 1140 cm. Within 1096 to 1460, 60 picks give
        // exactly indices 0 and 1.
        Assert.InRange(Distance(), 1096, 1460);
        var picked = Enumerable.Range(0, 60).Select(i => System.Array.IndexOf(obs, ObstacleScript.Instance.Create())).Distinct().OrderBy(i => i);
        Assert.Equal(new[] { 0, 1 }, picked);

        // After distance 2190 is unlocked and the game restarts in Endless, the pool widens to the
        // first three. The list is read again after the scene reload.
        Base.Instance.IsUnlockDistance(2190);
        Run("click MenuBtn", "click Btn_BackHome", "wait 0.1", "click EndlessBtn", "wait 0.1", "click SkipAnimBtn");
        obs = ObstacleScript.Instance.Obs.ToArray();
        picked = Enumerable.Range(0, 60).Select(i => System.Array.IndexOf(obs, ObstacleScript.Instance.Create())).Distinct().OrderBy(i => i);
        Assert.Equal(new[] { 0, 1, 2 }, picked);
    }

    [Fact]
    public void DrawingLaysInkPointsAlongTheStrokeAndClearRemovesThem()
    {
        StartGame();
        Run("press DrawPanel 300 300", "drag DrawPanel 340 310", "drag DrawPanel 345 310", "release DrawPanel 345 310");
        // Only active brushes are taken. Their x is shifted by 640 to line up with the press
        // coordinates, then sorted.
        float[] xs = Engine.Objects.Where(g => g.name == "Brush(Clone)" && g.activeSelf).Select(g => g.transform.localPosition.x + 640).OrderBy(x => x).ToArray();
        // Points are laid every 10 units along the stroke. The first segment is sqrt(40²+10²) ≈
        // 41.23 long, so each point moves x by 40/41.23×10 ≈ 9.70. That gives about 309.7, 319.4,
        // 329.1 and 338.8, plus the drag ends at 340 and 345.
        float step = 40 / Vector2.Distance(new Vector2(300, 300), new Vector2(340, 310)) * 10;
        Assert.Equal(new[] { 300 + step, 300 + 2 * step, 300 + 3 * step, 300 + 4 * step, 340, 345 }, xs, new Near());
        // Six points cost six ink, leaving 394 of 400.
        Assert.Equal(394f / 400, Fill("HeartImg"), 4);

        // Touching one brush removes it and gives its point back: 5 brushes left and 395/400 ink.
        Run("collide Role Brush(Clone)", "wait 0.3");
        Assert.Equal(5, Count("Brush(Clone)"));
        Assert.Equal(395f / 400, Fill("HeartImg"), 4);

        // Clear removes every brush and disables its button for a cooldown that ends within 1.2
        // seconds.
        Run("click ClearLineBtn");
        Assert.Equal(0, Count("Brush(Clone)"));
        Assert.False(Find("ClearLineBtn").GetComponent<Button>().enabled);
        Run("wait 1.2");
        Assert.True(Find("ClearLineBtn").GetComponent<Button>().enabled);
    }

    [Fact]
    public void InkRunsOutComesBackEachSecondAndIsCapped()
    {
        StartGame();
        // A 4100-unit stroke would need 410 points at 10-unit spacing, but the budget stops it at
        // 400, with the bar at 0.
        Run("press DrawPanel 100 300", "drag DrawPanel 4200 300");
        Assert.Equal(400, Count("Brush(Clone)"));
        Assert.Equal(0, Fill("HeartImg"));
        // Dragging further with no ink lays nothing.
        Run("drag DrawPanel 4300 300", "release DrawPanel 4300 300");
        Assert.Equal(400, Count("Brush(Clone)"));
        // One point comes back after a second.
        Run("wait 1");
        Assert.Equal(1f / 400, Fill("HeartImg"), 4);

        // Adding 1000 fills the bar only to 1.
        Game.Instance.AddBrush(1000);
        Assert.Equal(1, Fill("HeartImg"));
        // Even a one-unit drag lays one point, leaving 399/400.
        Run("press DrawPanel 100 300", "drag DrawPanel 101 300");
        Assert.Equal(399f / 400, Fill("HeartImg"), 4);
    }

    [Fact]
    public void BoostCountsFasterForHalfASecondThenCoolsDown()
    {
        StartGame();
        Run("wait 1");
        float eraser = X("Eraser");
        int d = Distance();
        Run("click AddSpeedBtn", "wait 0.4");
        // 48 cm in 0.4 seconds is 120 cm per second, twice the normal 60.
        Assert.Equal(48, Distance() - d);
        // The Eraser falls back and ghost images appear while boosting.
        Assert.True(X("Eraser") < eraser);
        Assert.NotEmpty(Find("GhostContainer").transform.Cast<Transform>());
        // The mask is partly filled during cooldown. A second click then leaves it unchanged, so
        // the press is ignored.
        float mask = Fill("AddSpeedBtnMask");
        Assert.InRange(mask, 0.4f, 0.7f);
        Run("click AddSpeedBtn");
        Assert.Equal(mask, Fill("AddSpeedBtnMask"));

        // By 0.6 seconds in, the boost is over: a full second adds the normal 60 and the button is
        // enabled again.
        Run("wait 0.2");
        d = Distance();
        Run("wait 1");
        Assert.Equal(60, Distance() - d);
        Assert.True(Find("AddSpeedBtn").GetComponent<Button>().enabled);
    }

    [Fact]
    public void HeartsGiveInkStarsGiveInvincibilityThatClearsObstacles()
    {
        StartGame();
        // A 1000-unit line spends about 100 points, leaving room below the cap for the heart's
        // refund.
        Run("press DrawPanel 100 300", "drag DrawPanel 1100 300", "release DrawPanel 1100 300");
        GameObject role = Find("Role");
        // Props are told apart by sprite name, waiting up to 120 seconds.
        GameObject heart = WaitFor(g => g.name == "Prop(Clone)" && g.GetComponent<Image>().sprite.name == Base.DoodlingHeart, 120);
        float ink = Fill("HeartImg");
        // A heart adds 15 ink points, shows "+15" and disappears.
        Engine.Contact(role, heart, true);
        Assert.Equal(ink + 15f / 400, Fill("HeartImg"), 4);
        Assert.Equal("+15", TextOf("AddBrushText(Clone)"));
        Assert.False(heart.activeSelf);

        GameObject star = WaitFor(g => g.name == "Prop(Clone)" && g.GetComponent<Image>().sprite.name == Base.DoodlingStar, 120);
        // A star makes the role invincible. Half a second later the timer reads 9.
        Engine.Contact(role, star, true);
        Run("wait 0.5");
        Assert.True(role.GetComponent<Role>().GetInvincible());
        Assert.Equal("9", TextOf("RoleInvTimeText"));
        GameObject obstacle = WaitFor(g => g.name.StartsWith("Doodling_") && g.name.EndsWith("(Clone)"), 8);
        ink = Fill("HeartImg");
        // While invincible, touching an obstacle removes it and refunds 5 ink.
        Engine.Contact(role, obstacle, false);
        Assert.False(obstacle.activeSelf);
        Assert.Equal(ink + 5f / 400, Fill("HeartImg"), 4);
        // Ten seconds later the invincibility timer is hidden.
        Run("wait 10");
        Assert.False(Shown("RoleInvTimeText"));

        // The Eraser reaching the role ends the run, and settlement shows +6 stars.
        Run("trigger Eraser Role", "wait 0.1");
        Assert.Equal("+6", TextOf("AddStarText"));
    }

    [Fact]
    public void ReviveTakesOneReviveAndResumesAfterACountdown()
    {
        Run("wait 1");
        Base.Instance.SetReviveCount(1);
        StartGame();
        // At 18 seconds the distance is past 1000 cm. With a revive owned, the Eraser hit opens
        // RevivePage, not SettlePage, counting down from 3.
        Run("wait 18", "trigger Eraser Role", "wait 0.1");
        Assert.True(Shown("RevivePage"));
        Assert.False(Shown("SettlePage"));
        Assert.Equal("3", TextOf("ReviveTimeText"));
        Run("wait 1");
        Assert.Equal("2", TextOf("ReviveTimeText"));
        int d = Distance();
        // Reviving spends the revive, sets the role at (-90,100) and starts a 3-second countdown.
        // Distance stays frozen through 2.8 seconds and grows only after a further 1.3.
        Run("click ReviveBtn", "wait 0.1");
        Assert.Equal(0, Base.Instance.GetReviveCount());
        Assert.False(Shown("OverPage"));
        Assert.Equal(new Vector3(-90, 100), Find("Role").transform.localPosition);
        Assert.Equal("3", TextOf("TimeText"));
        Run("wait 2.8");
        Assert.Equal(d, Distance());
        Run("wait 1.3");
        Assert.True(Distance() > d);
    }

    [Fact]
    public void ReviveIsOfferedPast1000WithAReviveOwnedAndRevivesLeft()
    {
        Run("wait 1");
        Base.Instance.SetReviveCount(5);
        StartGame();
        // At 5 seconds, about 300 cm, no revive is offered even with five owned.
        Run("wait 5", "trigger Eraser Role", "wait 0.1");
        Assert.True(Shown("SettlePage"));
        Run("click RestartBtn", "wait 0.1", "click SkipAnimBtn", "wait 18");
        // Two revives in one run succeed. The third hit settles even though 3 remain, so a run
        // allows two.
        for (int i = 0; i < 2; i++)
        {
            Run("trigger Eraser Role", "wait 0.1");
            Assert.True(Shown("RevivePage"));
            Run("click ReviveBtn", "wait 3.5");
        }
        Run("trigger Eraser Role", "wait 0.1");
        Assert.True(Shown("SettlePage"));
        Assert.Equal(3, Base.Instance.GetReviveCount());

        Run("click RestartBtn", "wait 0.1", "click SkipAnimBtn");
        // A negative count offers no revive.
        Base.Instance.SetReviveCount(-3);
        Run("wait 18", "trigger Eraser Role", "wait 0.1");
        Assert.True(Shown("SettlePage"));
    }

    [Fact]
    public void SettlementStoresTheRunAndAddsTheRecordBonus()
    {
        StartGame();
        // The first run ends through CameraCollider and sets a record: both texts show the same
        // distance, with +5 stars and NewResult.
        Run("wait 3", "trigger Role CameraCollider", "wait 0.1");
        int first = Distance();
        Assert.Equal("本次距离" + first + "cm", TextOf("DistanceText"));
        Assert.Equal("最远距离" + first + "cm", TextOf("MaxDistanceText"));
        Assert.Equal("+5", TextOf("AddStarText"));
        Assert.True(Shown("NewResult"));
        Assert.Equal(5, Base.Instance.GetGameStarCount());

        // A shorter second run keeps the old record, adds no stars and hides NewResult.
        Run("click RestartBtn", "wait 0.1", "click SkipAnimBtn", "wait 1", "trigger Eraser Role", "wait 0.1");
        Assert.Equal("本次距离" + Distance() + "cm", TextOf("DistanceText"));
        Assert.Equal("最远距离" + first + "cm", TextOf("MaxDistanceText"));
        Assert.Equal("+0", TextOf("AddStarText"));
        Assert.False(Shown("NewResult"));
        Assert.Equal(5, Base.Instance.GetGameStarCount());

        Run("click BackHomeBtn", "wait 0.1");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseButtonSpaceAndMenuPauseAndResume()
    {
        StartGame();
        int d = Distance();
        // PauseBtn toggles: a paused second adds nothing, and a resumed one adds 60.
        Run("click PauseBtn", "wait 1");
        Assert.Equal(d, Distance());
        Run("click PauseBtn", "wait 1");
        Assert.Equal(d + 60, Distance());
        Run("key Space", "wait 1");
        Assert.Equal(d + 60, Distance());
        // The menu also pauses. The one extra cm over d+60 accrues between the Space resume and
        // the menu opening.
        Run("key Space", "click MenuBtn", "wait 1");
        Assert.Equal("故事模式", TextOf("GameModeText"));
        Assert.Equal(d + 61, Distance());
        Run("click Btn_Continue", "wait 1");
        Assert.Equal(d + 121, Distance());

        Base.Instance.IsUnlockDistance(1095);
        // The mode text follows the mode the game was started in.
        Run("click MenuBtn", "click Btn_BackHome", "wait 0.1", "click EndlessBtn", "wait 0.1", "click SkipAnimBtn", "click MenuBtn");
        Assert.Equal("无尽模式", TextOf("GameModeText"));
    }

    [Fact]
    public void BackgroundTakesTheCanvasHeightAndKeepsItsAspect()
    {
        StartGame();
        // Bg takes the 720 canvas height and keeps a 2:1 aspect at 1440 wide. Paper is half that
        // size, placed at (72,36).
        Assert.Equal(new Vector2(1440, 720), ((RectTransform)Find("Bg").transform).sizeDelta);
        Assert.Equal(new Vector2(720, 360), ((RectTransform)Find("Paper").transform).sizeDelta);
        Assert.Equal(new Vector3(72, 36), Find("Paper").transform.localPosition);
    }

    /// <summary>
    /// Comparer for the sequence check: floats within 0.01 are equal. The constant hash sends every
    /// pair on to Equals.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.01f; }
        public int GetHashCode(float f) { return 0; }
    }
}
