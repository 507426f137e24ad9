using System.Linq;
using Xunit;

public class JobTests
{
    [Fact]
    public void SplashLeadsIntoTheGame()
    {
        var screen = Play.Run(Play.NewSave(), "wait 1.9", "wait 0.2", "wait 2");
        Assert.Equal("splash", screen[0]);
        Assert.Equal("splash, colour object loaded", screen[1]);
        Assert.StartsWith("score 0 | best 0 | stars 0 | not playing | menu shown", screen.Last());
    }
}
