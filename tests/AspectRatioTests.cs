/*
 * Checks that a 1920 by 1080 screen reduces to a 16:9 ratio.
 */
using UnityEngine;
using Xunit;

public class AspectRatioTests
{
    [Fact]
    public void FullHdIsSixteenByNine()
    {
        Vector2 ratio = AspectRatio.GetAspectRatio(1920, 1080);
        Assert.Equal(16f, ratio.x);
        Assert.Equal(9f, ratio.y);
    }
}
