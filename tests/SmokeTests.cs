using Xunit;
public class SmokeTests : GameTest
{
    [Fact]
    public void Opens() { Open(0); Assert.Contains("High score: 0", Screen()); }
}
