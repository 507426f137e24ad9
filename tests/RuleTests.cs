/*
 * Runs the example game through Play and checks the screen lines it prints against the rules for
 * perfect passes, best score, instructions, the shop, unreadable saves and rewarded videos.
 * Because Game puts Play.Start before the typed commands and Screens keeps one line a command,
 * screen[n] is the line after the nth typed command.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The rules and error paths that play rests on.</summary>
public class RuleTests
{
    [Fact]
    public void PerfectNeedsTheCentreAndThreeInARow()
    {
        // screen[2] follows the 0.09 pass, screen[5] the wait after the 0.11 pass, and screen[9]
        // and screen[11] the waits after the second and third centre passes.
        var screen = Play.Screens(Play.Game("press", "basket left 0.09", "wait 1.1", "basket left 0.11", "wait 0.3",
            "basket left 0", "wait 0.3", "basket left 0", "wait 0.3", "basket left 0", "wait 0.3"));
        Assert.Contains("perfect BasketLeft", screen[2]);
        Assert.DoesNotContain("perfect", screen[5]);
        Assert.DoesNotContain("stars on screen", screen[9]);
        Assert.Contains("stars on screen 1", screen[11]);
    }

    [Fact]
    public void BestIsKeptOnlyWhenBeaten()
    {
        // Round adds press, wait, hit and wait around its commands, so the first round here is
        // eight commands and screen[8] is its last line.
        var screen = Play.Screens(Play.Game(Play.Round(Play.Passes(2)).Concat(Play.Round(Play.Passes(1))).ToArray()));
        Assert.StartsWith("score 2 | best 2 |", screen[8]);
        Assert.StartsWith("score 1 | best 2 |", screen.Last());
    }

    [Fact]
    public void InstructionsAreClearedAfterTheFifthGameOver()
    {
        var rounds = Enumerable.Range(0, 6).SelectMany(i => Play.Round()).ToArray();
        var screen = Play.Screens(Play.Game(rounds));
        // Each empty Round is four commands, so screen[20] is the last line of the fifth round.
        Assert.EndsWith("| instructions", screen[5 * 4]);
        Assert.DoesNotContain("instructions", screen.Last());
    }

    [Fact]
    public void ShopRefusesOwnedUnaffordableAndUnownedItems()
    {
        // screen[4] and screen[5] follow the two Fire purchases, screen[6] buy Blue, screen[7] buy
        // Green and screen[8] select Green.
        var screen = Play.Screens(Play.Game("menu Movie", "menu Movie", "menu Balls", "buy Fire", "buy Fire", "buy Blue", "buy Green", "select Green"));
        Assert.Contains("| stars 25 |", screen[4]);
        Assert.Contains("| stars 25 |", screen[5]);
        Assert.Contains("| stars 0 |", screen[6]);
        Assert.Contains("shop: stars 0: Orange* Blue Green(locked)", screen[7]);
        Assert.Contains("| ball Balls/Orange |", screen[8]);
        Assert.Contains("shop: stars 0: Orange* Blue Green(locked)", screen[8]);
    }

    [Fact]
    public void SaveThatDoesNotDecryptStartsFresh()
    {
        var save = Play.NewSave();
        // The stored state is base64 of 48 bytes, and the run must warn and show the starting
        // screen.
        File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), "{\"GameState\":\"" + Convert.ToBase64String(new byte[48]) + "\"}");
        var output = Play.Run(save, Play.Start);
        Assert.Contains(output, line => line.StartsWith("Warning: File reading error"));
        Assert.StartsWith("score 0 | best 0 | stars 0 | not playing | menu shown | ball Balls/Orange | trail Trails/White", output.Last());
    }

    [Fact]
    public void RewardedVideoWaitsHalfAnHourAfterTheLastReward()
    {
        var save = Play.NewSave();
        // The device's locale changes between the reward and the restart.
        Play.RunIn("en_US.UTF-8", save, Play.Start, "menu Movie");
        // The restart must still read the earlier reward: 20 stars, with no new video loaded.
        var output = Play.RunIn("th_TH.UTF-8", save, Play.Start, "wait 1");
        Assert.Contains("Banner ad shown", output);
        Assert.DoesNotContain("Rewarded video loaded", output);
        Assert.Contains("| stars 20 |", output.Last());
        Assert.Contains("| movie Icons/MovieOff |", output.Last());
    }
}
