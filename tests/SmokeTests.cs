using Xunit;

public class SmokeTests
{
    [Fact]
    public void Starts()
    {
        using (var host = new Host())
        {
            string screen = host.Run(Host.Guide + "\nscreen");
            Assert.Contains("GameView/m_moneyNum: 20050", screen);
            Assert.False((bool)host.Save["FirstGame"]);
        }
    }
}
