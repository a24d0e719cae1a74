/*
 * Tests two small helpers. The triangle flip reverses each index triple for int, byte, ushort and
 * uint input, and drops an incomplete trailing triple. The number score formats its display text
 * but saves the plain value.
 */
using System.Globalization;
using System.Linq;
using naichilab;
using Xunit;

public class HelperTests
{
    [Fact]
    public void FlipTriangleReversesEachTriangleForEveryIndexType()
    {
        var flipped = new[] { 2, 1, 0, 5, 4, 3 };
        Assert.Equal(flipped, TriangleUtil.FlipTriangle(new[] { 0, 1, 2, 3, 4, 5 }));
        Assert.Equal(flipped, TriangleUtil.FlipTriangle(new byte[] { 0, 1, 2, 3, 4, 5 }));
        Assert.Equal(flipped, TriangleUtil.FlipTriangle(new ushort[] { 0, 1, 2, 3, 4, 5 }));
        Assert.Equal(flipped, TriangleUtil.FlipTriangle(new uint[] { 0, 1, 2, 3, 4, 5 }));
    }

    [Fact]
    public void FlipTriangleDropsATrailingPartTriangle()
    {
        Assert.Equal(new[] { 2, 1, 0 }, TriangleUtil.FlipTriangle(new[] { 0, 1, 2, 3 }));
        Assert.Equal(new[] { 2, 1, 0 }, TriangleUtil.FlipTriangle(new[] { 0, 1, 2, 3, 4 }));
        Assert.Empty(TriangleUtil.FlipTriangle(Enumerable.Empty<int>()));
    }

    [Fact]
    public void NumberScoreDisplaysByItsFormatAndSavesPlainText()
    {
        // The culture is fixed so that both texts use '.' as the decimal point.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        IScore formatted = new NumberScore(1234.56, "0.0");
        IScore plain = new NumberScore(1234.56);
        Assert.Equal(ScoreType.Number, formatted.Type);
        Assert.Equal(1234.56, formatted.Value);
        // The "0.0" format rounds 1234.56 to 1234.6, but only in the display text.
        Assert.Equal(("1234.6", "1234.56"), (formatted.TextForDisplay, formatted.TextForSave));
        Assert.Equal(("1234.56", "1234.56"), (plain.TextForDisplay, plain.TextForSave));
    }
}
