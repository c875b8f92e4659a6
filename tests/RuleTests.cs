using UnityEngine;
using Xunit;

public class RuleTests : Game
{
    [Fact]
    public void OnlyThePlaceholderOfAFailedLoadIsBogus()
    {
        Run("wait 1");
        Assert.True(new WWW("file:///" + memories + "missing.png").texture.isBogus());
        Assert.False(new WWW("file:///" + Png(memories + "small.png", 8, 8)).texture.isBogus());
        Assert.False(new WWW("file:///" + Png(memories + "big.png", 30, 20)).texture.isBogus());
    }
}
