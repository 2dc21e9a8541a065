using System;
using Xunit;

public class RecognizeTests
{
    [Fact]
    public void Preload()
    {
        Assert.Contains("ptyshim", Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "none");
    }
}
