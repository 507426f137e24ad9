using System.IO;
using System.Linq;
using Xunit;

/// <summary>One test for each thing the game offers, played through the example.</summary>
public class GameTests
{
    const string Blue = "RGBA(0.160, 0.500, 0.730, 1.000)";
    const string Purple = "RGBA(0.560, 0.270, 0.680, 1.000)";

    [Fact]
    public void SplashLeadsIntoTheGame()
    {
        var screen = Play.Run(Play.NewSave(), "wait 1.9", "wait 0.2", "wait 2");
        Assert.Equal("splash", screen[0]);
        Assert.Equal("splash, colour object loaded", screen[1]);
        Assert.StartsWith("score 0 | best 0 | stars 0 | not playing | menu shown", screen.Last());
    }

    [Fact]
    public void RoundScoresAndEndsWithTheBestKept()
    {
        var screen = Play.Screens(Play.Game("press", "wait 1", "release", "wait 0.5", "basket right 0.3", "wait 0.3", "hit", "tap", "wait 1"));
        Assert.Contains("| playing |", screen[1]);
        Assert.True(Play.Number(screen[2], "radius") > 1.9f);
        Assert.True(Play.Number(screen[4], "radius") < Play.Number(screen[3], "radius"));
        Assert.StartsWith("score 0 ", screen[5]);
        Assert.StartsWith("score 1 ", screen[6]);
        Assert.StartsWith("score 1 | best 1 | stars 0 | not playing", screen[7]);
        Assert.Contains("not playing | menu fading", screen[8]);
        Assert.Contains("not playing | menu shown", screen[9]);
    }

    [Fact]
    public void ThreePerfectPassesGiveABigStar()
    {
        var screen = Play.Screens(Play.Game("press", "basket left 0", "wait 0.3", "basket right 0", "wait 0.3", "basket left 0", "wait 0.3", "wait 3"));
        Assert.Contains("| perfect BasketLeft", screen[2]);
        Assert.Contains("score 3 | best 0 | stars 0 |", screen[7]);
        Assert.Contains("| stars on screen 1", screen[7]);
        Assert.StartsWith("score 3 | best 0 | stars 1 |", screen[8]);
        Assert.DoesNotContain("perfect", screen[8]);
        Assert.DoesNotContain("stars on screen", screen[8]);
    }

    [Fact]
    public void SmallStarsAppearPastTheThresholdAndAreCollected()
    {
        var save = Play.NewSave();
        var passes = Play.Passes(14, "wait 0.5").ToList();
        passes.InsertRange(12, new[] { "star", "wait 3" });
        var screen = Play.Screens(Play.Run(save, new[] { Play.Start, "press" }.Concat(passes).ToArray()));
        Assert.DoesNotContain("stars on screen", screen[11]);
        Assert.Contains("score 6 | best 0 | stars 0 |", screen[13]);
        Assert.Contains("| stars on screen 1", screen[13]);
        Assert.StartsWith("score 6 | best 0 | stars 1 |", screen[15]);
        Assert.DoesNotContain("stars on screen", screen[23]);
        Assert.Contains("score 14 | best 0 | stars 1 |", screen[31]);
        Assert.Contains("| stars on screen 1", screen[31]);
        Assert.Contains("stars 1 |", Play.Run(save, Play.Start).Last());
    }

    [Fact]
    public void RingsMoveWithinBoundsAndComeBack()
    {
        var screen = Play.Screens(Play.Game(new[] { "press" }.Concat(Play.Passes(20)).Concat(new[] { "wait 3", "hit", "wait 3" }).ToArray()));
        var left = screen.Select(s => Play.Number(s, "rings")).ToArray();
        Assert.All(left.Take(21), x => Assert.Equal(-1.8f, x, 0.001f));
        Assert.Contains(left, x => x < -1.85f || x > -1.75f);
        Assert.All(left, x => Assert.InRange(x, -2.201f, -1.399f));
        Assert.All(screen, s => Assert.Equal(1.8f, Play.Number(s, "rings", 1), 0.001f));
        Assert.Equal(-1.8f, left.Last(), 0.01f);
    }

    [Fact]
    public void BackgroundMovesToTheNextColour()
    {
        var screen = Play.Screens(Play.Game("wait 7.5", "wait 0.6", "wait 1"));
        Assert.Contains("colour " + Blue + " (ui " + Blue + ")", screen[1]);
        Assert.Contains("(ui " + Purple + ")", screen[2]);
        Assert.DoesNotContain("colour " + Blue, screen[2]);
        Assert.DoesNotContain("colour " + Purple, screen[2]);
        Assert.Contains("colour " + Purple + " (ui " + Purple + ")", screen[3]);
    }

    [Fact]
    public void ShopBuysAndSelectsATrail()
    {
        var output = Play.Game("menu Share", "menu Movie", "menu Balls", "press", "buy Fire", "select Fire", "close", "menu Share");
        var screen = Play.Screens(output);
        Assert.EndsWith("| shop: stars 20: Orange* Blue(locked) Green(locked) Purple(locked) Gold(locked) White* Fire(locked) Ice(locked) Rainbow(locked)", screen[3]);
        Assert.Contains("not playing", screen[4]);
        Assert.Contains("| stars 5 |", screen[5]);
        Assert.EndsWith("White* Fire Ice(locked) Rainbow(locked)", screen[5]);
        Assert.Contains("| trail Trails/Fire |", screen[6]);
        Assert.EndsWith("White Fire* Ice(locked) Rainbow(locked)", screen[6]);
        Assert.DoesNotContain("shop", screen[7]);
        Assert.Equal("Achievements unlocked: ACHIEVEMENT_FIRE_TRAIL_ID_PLACEHOLDER", output.Last(line => line.StartsWith("Achievements")));
    }

    [Fact]
    public void StateSurvivesARestartEncrypted()
    {
        var save = Play.NewSave();
        Play.Run(save, Play.Start, "menu Rank", "menu Movie", "menu Balls", "buy Fire", "select Fire", "close",
            "press", "wait 0.5", "basket left 0.5", "wait 0.3", "hit");
        var output = Play.Run(save, Play.Start, "menu Balls");
        Assert.Contains("Play Games: signed in", output);
        Assert.StartsWith("score 0 | best 1 | stars 5 |", output.Last());
        Assert.Contains("| trail Trails/Fire |", output.Last());
        Assert.EndsWith("White Fire* Ice(locked) Rainbow(locked)", output.Last());
        var prefs = File.ReadAllText(Path.Combine(save, "PlayerPrefs.json"));
        Assert.StartsWith("{\"GameState\":", prefs);
        Assert.DoesNotContain("highScore", prefs);
    }

    [Fact]
    public void AdsShowBannerInterstitialAndRewardedVideo()
    {
        var rounds = Enumerable.Range(0, 4).SelectMany(i => Play.Round());
        var output = Play.Game(new[] { "menu Movie" }.Concat(rounds).ToArray());
        Assert.Contains("Banner ad shown", output);
        Assert.Contains("| movie Icons/MovieOn |", Play.Screens(output)[0]);
        Assert.Contains("Rewarded video shown", output);
        Assert.Contains("| stars 20 | not playing | menu shown | ball Balls/Orange | trail Trails/White | movie Icons/MovieOn |", Play.Screens(output)[1]);
        int interstitial = System.Array.IndexOf(output, "Interstitial ad shown");
        Assert.Equal(1, output.Count(line => line == "Interstitial ad shown"));
        Assert.Equal(2 + 3 * 4 + 3, Play.Screens(output.Take(interstitial).ToArray()).Length);
    }

    [Fact]
    public void NoAdsPurchaseIsAnsweredUnpaid()
    {
        var output = Play.Game("menu NoAd");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'no_ads', PurchaseFailureReason: PaymentDeclined", output);
        Assert.DoesNotContain("Banner ad removed", output);
        Assert.Contains("| movie Icons/MovieOn | noad Icons/AdOn |", output.Last());
    }

    [Fact]
    public void PlayGamesLeaderboardAchievementsAndSignInAgain()
    {
        var save = Play.NewSave();
        var output = Play.Run(save, new[] { Play.Start }.Concat(Play.Round(Play.Passes(1))).Concat(new[] { "menu Rank" })
            .Concat(Play.Round(Play.Passes(20))).Concat(new[] { "menu Share" }).ToArray());
        Assert.Contains("Play Games: signed in", output);
        Assert.Contains("Leaderboard LEADERBOARD_ID_PLACEHOLDER: 1", output);
        Assert.Equal("Achievements unlocked: ACHIEVEMENT_20_DUNKS_ID_PLACEHOLDER", output.Last(line => line.StartsWith("Achievements")));
        Assert.Contains("Play Games: signed in", Play.Run(save, Play.Start));
    }

    [Fact]
    public void LikeOpensTheStorePage()
    {
        Assert.Contains(Play.Game("menu Like"), line => line.StartsWith("Opening market://details?id="));
    }

    [Fact]
    public void BackKeyQuits()
    {
        Assert.Equal(2, Play.Screens(Play.Game("escape", "press", "wait 1")).Length);
    }
}
