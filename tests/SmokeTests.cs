using Xunit;

public class SmokeTests
{
    [Fact]
    public void StartShowsMenuThenCarSelect()
    {
        using var game = new TestGame();
        Assert.Contains("[MenuView]", game.Driver.Screen());
        string screen = game.Play("tap btnPlay\nwait 1");
        Assert.Contains("txtPlayerCoins: 5000", screen);
    }
}
