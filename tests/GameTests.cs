using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static string Start(string ads = "2", string latest = "1.1", string save = null)
    {
        save = save ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        MenuManager.notifications.Clear();
        typeof(GameManager).GetField("toNotShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Program.Start(save, ads, latest, "market://update");
        return save;
    }

    static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Program.Run(c);
    }

    static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    static string Text(string name)
    {
        return Find(name).GetComponent<UILabel>().text;
    }

    static void Level(params string[] commands)
    {
        Run("load Level1", "wait 0.3");
        Run(commands);
    }

    [Fact]
    public void NotificationsAreAcceptedInTurnAndRateRewardIsPaidOnce()
    {
        Start();
        Run("wait 1.5");
        Assert.Equal("Rate the game and get fish!", Text("NotificationMessage"));
        Run("click Accept", "wait 1.5", "click Accept", "wait 1.5", "click Accept");
        Assert.Equal("1000", GameStateManager.userinfo["fishes"]);
        Assert.True(ES2.Exists("lastScore") && ES2.Exists("lastInvite11"));
        Assert.Empty(MenuManager.notifications);
        Run("load Menu", "wait 1.5");
        Assert.Equal(new[] { "Rate" }, MenuManager.notifications.Keys);
        Run("click Accept");
        Assert.Equal("1000", GameStateManager.userinfo["fishes"]);
    }

    [Fact]
    public void BuySpendsFishForTheSelectedItem()
    {
        Start();
        GameStateManager.UpdateUserInfo("fishes", "1200");
        Run("select 0", "click Buy", "wait 1.2");
        Assert.Equal(6, GameStateManager.ownedItems["0"]);
        Assert.Equal("700", Text("FishCount"));
        Assert.Equal("X6", Text("Magnet"));
    }

    [Fact]
    public void BuyIsRefusedWhenFishOrBestTimeFallShort()
    {
        Start();
        Run("select 0", "click Buy");
        Assert.False(Find("Buy").GetComponent<UIImageButton>().isEnabled);
        Assert.True(Find("BuyError").activeSelf);
        GameStateManager.UpdateUserInfo("fishes", "5000");
        Run("select 1", "click Buy");
        Assert.Equal(5, GameStateManager.ownedItems["1"]);
        Assert.Equal("5000", GameStateManager.userinfo["fishes"]);
    }

    [Fact]
    public void OwnedItemCountsAreShownInARow()
    {
        Start();
        Assert.Equal("X5", Text("SecondChance"));
        Assert.Equal(200f, Find("Shield").transform.localPosition.x);
    }

    [Fact]
    public void UserPictureAppearsAfterSignIn()
    {
        Start();
        Run("wait 2");
        Assert.NotNull(Find("UserPicture").GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void VolumeSliderSavesAndSetsEverySound()
    {
        Start();
        Run("slide Volume 0.3");
        Assert.Equal(0.3f, ES2.Load<float>("volume"));
        Assert.Equal(0.3f, Find("MenuMusic").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void StoryPagesWrapBothWays()
    {
        Start();
        Run("drag Story 40");
        Assert.Equal("3/3", Text("StoryCount"));
        Run("drag Story -40", "wait 0.6");
        Assert.Equal("1/3", Text("StoryCount"));
        Assert.Equal(0f, Story.Instance.stories[0].transform.localPosition.x);
    }

    [Fact]
    public void ButtonsTurnGrayWhilePressed()
    {
        Start();
        Find("Buy").SendMessage("OnPress", true);
        Assert.Equal(Color.gray, Find("BuyText").GetComponent<UILabel>().color);
        Find("Buy").SendMessage("OnPress", false);
        Assert.Equal(Color.white, Find("Buy").GetComponent<UISprite>().color);
    }

    [Theory]
    [InlineData("1.1", true)]
    [InlineData("1.0", false)]
    public void UpdateCheckAsksTheServerForANewerVersion(string latest, bool hasUpdate)
    {
        Start(latest: latest);
        Assert.Equal(hasUpdate, GameStateManager.hasUpdate);
        Assert.Equal(hasUpdate ? "market://update" : "", ES2.Load<string>("marketUrl"));
    }

    [Fact]
    public void SavedFishAreCappedWhileNoBestTimeAndARewardIsMissing()
    {
        string save = Start();
        GameStateManager.UpdateUserInfo("fishes", "30000");
        Start(save: save);
        Assert.Equal("20000", GameStateManager.userinfo["fishes"]);
        Assert.Equal(5, GameStateManager.ownedItems["0"]);
    }

    [Fact]
    public void LevelStartRaisesIceWallsAndPlaysTheSoundtrack()
    {
        Start();
        Level();
        Assert.True(Find("IceWall3").activeSelf);
        Assert.True(Find("Soundtrack").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TapKnocksOffOnlyEnemiesWithinReachWhileNoButtonIsHeld()
    {
        Start();
        Level();
        Find("UseShield").SendMessage("OnPress", true);
        Run("tap");
        Assert.Equal(0, GameManager.Instance.enemyDead);
        Find("UseShield").SendMessage("OnPress", false);
        Run("tap");
        Assert.Equal(1, GameManager.Instance.enemyDead);
        Assert.Single(Object.FindObjectsOfType(typeof(EnemyAI)));
    }

    [Theory]
    [InlineData(750, 600f)]
    [InlineData(100, 0f)]
    public void ClockStartsAtTheMilestoneOfTheBestTime(int best, float start)
    {
        Start();
        GameStateManager.UpdateUserInfo("survivalTime", best.ToString());
        Level();
        Assert.InRange(Timer.Instance.timer, start, start + 1f);
    }

    [Fact]
    public void RecordIsHighlightedOnceThePreviousBestIsPassed()
    {
        Start();
        GameStateManager.UpdateUserInfo("survivalTime", "2");
        Level("wait 1");
        Assert.Equal(70f, Find("Timer").transform.localScale.x);
        Run("wait 2");
        Assert.Equal(100f, Find("Timer").transform.localScale.x);
    }

    [Fact]
    public void NextChapterUnlocksOnlyWhenTimeAndKillsAreMet()
    {
        Start();
        GameStateManager.UpdateUserInfo("kills", "19");
        Level();
        Timer.Instance.timer = 240f;
        Run("wait 0.1");
        Assert.Equal("", Text("UnlockedName"));
        Run("tap");
        Assert.Equal("LEVEL2", Text("UnlockedName"));
    }

    [Fact]
    public void UsedItemIsSpentAndItsEffectEndsAfterItsTime()
    {
        Start();
        Level("click UseShield");
        Assert.True(GameManager.Instance.shieldActive && Find("Shield").activeSelf);
        Assert.Equal("X4", Text("UseShieldCount"));
        Assert.Equal(4, GameStateManager.ownedItems["1"]);
        Run("wait 6.1");
        Assert.False(GameManager.Instance.shieldActive);
        Assert.True(Find("UseShield").GetComponent<UIImageButton>().isEnabled);
        Run("click UseTimeTweak");
        Assert.Equal(6f, Timer.Instance.speed);
        Run("wait 5.1");
        Assert.Equal(1f, Timer.Instance.speed);
        TextWriter output = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Run("click UseShield", "enter FallZone Player", "wait 6.1");
        System.Console.SetOut(output);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ItemIsNotUsedWhilePausedWithNoneOwnedOrInATutorial()
    {
        Start();
        Level();
        Time.timeScale = 0f;
        Run("click UseShield");
        Time.timeScale = 1f;
        GameStateManager.ownedItems["0"] = 0;
        Run("click UseMagnet");
        new GameObject("Tutorial").AddComponent<TutorManager>();
        Run("click UseTimeTweak");
        Assert.Equal(new[] { 0, 5, 5 }, new[] { GameStateManager.ownedItems["0"], GameStateManager.ownedItems["1"], GameStateManager.ownedItems["2"] });
        Assert.False(GameManager.Instance.shieldActive);
    }

    [Fact]
    public void KeysRaiseTheShieldAndTheIceWalls()
    {
        Start();
        Level("hit IceWall1 5 Enemy", "key T", "key Y", "wait 0.3");
        Assert.True(GameManager.Instance.shieldActive);
        Assert.True(Find("IceWall1").activeSelf);
    }

    [Fact]
    public void MagnetCollectsFishButNeverEnemies()
    {
        Start();
        Level("click UseMagnet", "enter Magnet Fish1", "enter Magnet Enemy");
        Assert.Equal("10", Text("Fishes"));
        Assert.Equal(2, Object.FindObjectsOfType(typeof(EnemyAI)).Length);
        Assert.Throws<System.ArgumentException>(() => Find("Fish1"));
    }

    [Fact]
    public void IceWallBreaksOnlyOnHardHitsByAnythingButTheFloor()
    {
        Start();
        Level("click UseIceWall", "hit IceWall1 5 Floor", "hit IceWall1 2 Enemy");
        Assert.True(Find("IceWall1").activeSelf);
        Run("hit IceWall1 3.5 Enemy");
        Assert.Throws<System.ArgumentException>(() => Find("IceWall1"));
        Assert.True(Find("UseIceWall").GetComponent<UIImageButton>().isEnabled);
    }

    [Theory]
    [InlineData(5, "UseItemPanel")]
    [InlineData(0, "GameOverPanel")]
    public void DeathOffersReviveOnlyWithASecondChance(int owned, string panel)
    {
        Start();
        GameStateManager.ownedItems["4"] = owned;
        Level("enter FallZone Player", "wait 2.1");
        Assert.True(GameManager.Instance.playerDead);
        Assert.True(Find(panel).activeSelf);
        Assert.Throws<System.ArgumentException>(() => Find("Player"));
    }

    [Fact]
    public void ReviveSpendsTheSecondChanceAndResumesTheClock()
    {
        Start();
        Level("wait 3", "enter FallZone Player", "wait 2.1", "revive", "wait 1");
        Assert.Equal(4, GameStateManager.ownedItems["4"]);
        Assert.InRange(Timer.Instance.timer, 4f, 5f);
        Assert.Equal(GameStateManager.volume, Find("Soundtrack").GetComponent<AudioSource>().volume);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void AdIsShownAtTheThirdDeathWhenTheServerSkipsTwo()
    {
        Start("2");
        for (int death = 1; death <= 3; death++)
        {
            Level("enter FallZone Player", "wait 2.1");
            Assert.Equal(death == 3 ? 1 : 0, ChartboostAd.Instance.shown);
        }
    }

    [Theory]
    [InlineData("false")]
    [InlineData("soon")]
    [InlineData(null)]
    public void NoAdOnServerErrorFalseOrANonNumber(string reply)
    {
        Start(reply ?? "0");
        if (reply == null)
            GameStateManager.adURL += "-missing";
        Level("enter FallZone Player", "wait 2.1");
        Assert.Equal(0, ChartboostAd.Instance.shown);
    }

    [Fact]
    public void TryAgainReloadsTheLevel()
    {
        Start();
        GameStateManager.ownedItems["4"] = 0;
        Level("enter FallZone Player", "wait 2.1");
        GameManager before = GameManager.Instance;
        Run("click TryAgain", "wait 0.3");
        Assert.NotSame(before, GameManager.Instance);
        Assert.False(GameManager.Instance.playerDead);
        Assert.NotNull(Find("Player"));
    }
}
