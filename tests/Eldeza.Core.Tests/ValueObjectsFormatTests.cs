/*
 * Checks the shared number format against fixed values under the invariant culture, and checks one
 * resource text that takes a unit and two coordinates.
 */
using System.Globalization;
using Eldeza.ValueObjectsFormat;
using Eldeza.ValueObjectsFormat.Resources;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ValueObjectsFormat: the common number format and the value texts from its resources.
/// </summary>
public sealed class ValueObjectsFormatTests
{
    /// <summary>
    /// 1.23456 rounds to 1.235, 3.0 drops its trailing zeros, and -0.0001 rounds to zero and is
    /// printed without a minus sign.
    /// </summary>
    [Theory]
    [InlineData(1.23456, "1.235")]
    [InlineData(3.0, "3")]
    [InlineData(-2.5, "-2.5")]
    [InlineData(-0.0001, "0")]
    public void CommonFormatKeepsUpToThreeDecimalsAndPrintsUnsignedZero(double value, string expected) =>
        Assert.Equal(expected, string.Format(CultureInfo.InvariantCulture, ValueObjectsFormatter.CommonFormat, value));

    [Fact]
    public void CoordinatesTextPutsTheNamedArgumentsInPlace() =>
        Assert.Equal("$$Position2DCoordinates_massege_addition##X=1 мм,Y=2 мм", Strings.Position2DCoordinates("мм", 1, 2));
}
