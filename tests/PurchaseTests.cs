using System;
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    /// <summary>
    /// Only here does the store pay: the game runs in this test's own process, where the test
    /// sets the store stand-in to pay, then a restart shows what the payment saved.
    /// </summary>
    [Fact]
    public void PaidNoAdsRemovesAdsAndIsSaved()
    {
        var save = Play.NewSave();
        var output = new StringWriter();
        var (stdin, stdout) = (Console.In, Console.Out);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", save);
        UnityPurchasing.paysPurchases = true;
        Console.SetIn(new StringReader(Play.Start + "\nmenu NoAd\nmenu NoAd\n"));
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
        }
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Contains("ProcessPurchase: PASS. Product: 'no_ads'", lines);
        Assert.Contains("Banner ad removed", lines);
        Assert.Contains("Interstitial ad removed", lines);
        Assert.Contains("| movie Icons/MovieOff | noad Icons/AdOff |", lines[lines.Length - 2]);
        Assert.Single(lines, line => line.StartsWith("Purchasing product"));

        var restart = Play.Run(save, Play.Start, "menu NoAd");
        Assert.DoesNotContain(restart, line => line.Contains(" ad ") || line.Contains("video") || line.StartsWith("Purchasing"));
        Assert.Contains("| movie Icons/MovieOff | noad Icons/AdOff |", restart.Last());
    }
}
