/*
 * Checks the stored rules of Base through its singleton: star and revive counts that change by
 * deltas, a best distance kept per mode, doodlings unlocked by distance thresholds, and boosts
 * timed in five-minute steps. Each fact expects starting values (zero stars, no best, no running
 * boost), so it relies on a fresh Base and empty PlayerPrefs. The last fact also writes
 * PlayerPrefs directly to make a running boost look expired.
 */
using UnityEngine;
using Xunit;

/// <summary>The stored rules of Base that the jobs rest on.</summary>
public class BaseTests : SceneTest
{
    [Fact]
    public void StarsAndRevivesChangeByDelta()
    {
        // Twenty, then minus fifteen, leaves 5, so the setter adds its argument instead of
        // replacing the count; revives go 1 + 1 - 1 = 1.
        Base.Instance.SetGameStarCount(20);
        Base.Instance.SetGameStarCount(-15);
        Base.Instance.SetReviveCount(1);
        Base.Instance.SetReviveCount(1);
        Base.Instance.SetReviveCount(-1);
        Assert.Equal(5, Base.Instance.GetGameStarCount());
        Assert.Equal(1, Base.Instance.GetReviveCount());
    }

    [Fact]
    public void BestDistanceKeepsTheBestAndGivesTheOneBefore()
    {
        // The result is the larger of the stored best and the new distance, and old is the best
        // before the call: 800 leaves 1200, and 1500 replaces it. The story and endless bests are
        // kept apart, so endless still starts from 0.
        Assert.Equal(1200, Base.Instance.GetStoryMaxDistance(1200, out long old));
        Assert.Equal(0, old);
        Assert.Equal(1200, Base.Instance.GetStoryMaxDistance(800, out old));
        Assert.Equal(1200, old);
        Assert.Equal(1500, Base.Instance.GetStoryMaxDistance(1500, out old));
        Assert.Equal(1200, old);
        Assert.Equal(300, Base.Instance.GetEndlessMaxDistance(300, out old));
        Assert.Equal(0, old);
    }

    [Fact]
    public void DistanceUnlocksDoodlingsInOrder()
    {
        // The index starts at 2 with the heart doodling unlocked. 1094 is one short of Doodling0's
        // 1095, while 2190 unlocks up to Doodling2 and moves the index to 5.
        Assert.Equal(2, Base.Instance.GetUnlockIndex());
        Assert.True(Base.Instance.GetDoodlingState(Base.DoodlingHeart));
        Base.Instance.IsUnlockDistance(1094);
        Assert.False(Base.Instance.GetDoodlingState(Base.Doodling0));
        Base.Instance.IsUnlockDistance(2190);
        Assert.True(Base.Instance.GetDoodlingState(Base.Doodling2));
        Assert.False(Base.Instance.GetDoodlingState("Doodling_3"));
        Assert.Equal(5, Base.Instance.GetUnlockIndex());
        Assert.Equal(1095, Base.Instance.GetDoodlingDistance(Base.Doodling0));
        Assert.Equal(6570, Base.Instance.GetDoodlingDistance("Doodling_12"));
        Assert.Equal(29200, Base.Instance.GetDoodlingDistance("Doodling_29"));
        Base.Instance.IsUnlockDistance(29200);
        Assert.Equal(32, Base.Instance.GetUnlockIndex());
    }

    [Fact]
    public void BoostsRunFiveMinutesAStepAndEnd()
    {
        // With no boost running, cancel is true and inv time is 10. Each AddInvTime adds 300
        // seconds; the ranges allow one second to tick, so 600 may show as 09:59. While a boost
        // runs, inv time doubles to 20 and brush capacity is 400.
        Assert.True(Base.Instance.IsCancelAddInvTime());
        Assert.Equal(10f, Base.Instance.GetInvTime());
        Base.Instance.AddInvTime();
        Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out long left);
        Assert.InRange(left, 299, 300);
        Base.Instance.AddInvTime();
        string shown = Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out left);
        Assert.InRange(left, 599, 600);
        Assert.Contains(shown, new[] { "10:00", "09:59" });
        Assert.False(Base.Instance.IsCancelAddInvTime());
        Assert.Equal(20f, Base.Instance.GetInvTime());
        Assert.Equal(400, Base.Instance.GetBrushCapacity());

        // An InvTime five seconds in the past reads as expired: 00:00, 0 left and cancel true
        // again. The next AddInvTime then starts a fresh 300 seconds instead of adding to the
        // expired time.
        PlayerPrefs.SetString("InvTime", (System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5).ToString());
        Assert.Equal("00:00", Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out left));
        Assert.Equal(0, left);
        Assert.True(Base.Instance.IsCancelAddInvTime());
        Base.Instance.AddInvTime();
        Base.Instance.GetNowTimeSpace(Base.Instance.GetMaxInvDurationTime(), out left);
        Assert.InRange(left, 299, 300);
    }
}
