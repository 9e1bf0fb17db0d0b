/*
 * Checks several value objects one by one: IFC guid text, speed comparison within a tolerance,
 * range intersection, multiline text, month-year dates and URL strings.
 */
using System;
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.CommonValueObjects: IFC guid text, speed comparison, range intersection, multiline text, month dates, URLs.
/// </summary>
public sealed class CommonValueObjectsTests
{
    [Fact]
    public void IfcGuidTextRoundTripsAndUsesTheIfcAlphabet()
    {
        // Parsing the text of a guid must give the same IFC guid back.
        var guid = IfcGuidAccess.CreateFromGuid(Guid.Parse("01234567-89ab-cdef-0123-456789abcdef"));
        Assert.True(IfcGuidAccess.TryCreateFromBase64String(IfcGuidAccess.ValueAsBase64String(guid), out var back));
        Assert.Equal(guid, back);
        // IFC guid text packs 128 bits into 22 characters of 6 bits, which leaves 2 bits for the
        // first character. With all bits set, that character is 3 and every other place is 63,
        // which the IFC alphabet writes as '$'.
        Assert.Equal("3" + new string('$', 21), IfcGuidAccess.ValueAsBase64String(IfcGuidAccess.CreateFromGuid(Guid.AllBitsSet)));
    }

    /// <summary>
    /// The first text is one character longer than the second, the second ends in '!', which is
    /// outside the alphabet, and the third starts with 4, above the 3 that two bits allow.
    /// </summary>
    [Theory]
    [InlineData("0000000000000000000000!")]
    [InlineData("000000000000000000000!")]
    [InlineData("4000000000000000000000")]
    public void IfcGuidTextOfWrongLengthCharOrRangeIsRejected(string text)
    {
        // A rejected text leaves the out value at IfcGuid.Empty.
        Assert.False(IfcGuidAccess.TryCreateFromBase64String(text, out var guid));
        Assert.Equal(IfcGuid.Empty, guid);
    }

    [Fact]
    public void SpeedsWithinEpsilonCompareEqual()
    {
        Speed Of(double value) => Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(value));
        var comparer = new SpeedComparer();
        // 1 and 1 + 1e-8 fall within the comparer's tolerance and compare equal; a difference of
        // 0.1 does not, and Compare answers 1 or -1 by sign.
        Assert.Equal(0, comparer.Compare(Of(1), Of(1 + 1e-8)));
        Assert.Equal(1, comparer.Compare(Of(1.1), Of(1)));
        Assert.Equal(-1, comparer.Compare(Of(1), Of(1.1)));
    }

    [Fact]
    public void IntersectionFollowsTheOtherRangesOrderAndNeedsEqualInverseFlags()
    {
        var range = new RangeValues(new object[] { 1, 2, 3 }, false);
        // {1, 2, 3} meets {3, 4, 2} in 3 and 2, listed in the other range's order.
        Assert.Equal(new object[] { 3, 2 }, range.IntersectWith(new RangeValues(new object[] { 3, 4, 2 }, false)).Values);
        // When the other range holds every value, the same instance comes back.
        Assert.Same(range, range.IntersectWith(new RangeValues(new object[] { 3, 2, 1 }, false)));
        // Ranges with different inverse flags are expected to give RangeValues.Empty.
        Assert.Same(RangeValues.Empty, range.IntersectWith(new RangeValues(new object[] { 1 }, true)));
    }

    [Fact]
    public void MultilineTextSplitsIntoLinesAndJoinsBack()
    {
        var text = new MultilineString("a\n\nb\n");
        // The trailing newline gives a last empty line, and the double newline gives an empty line
        // between a and b.
        Assert.Equal(new[] { "a", "", "b", "" }, text.ToListString());
        Assert.Equal(text, text.ToListString().ToMultilineString());
        // Each line break becomes a tab in the first form and is dropped in the second.
        Assert.Equal("a\t\tb\t", text.ToSingleLineStringWithLineBreaks());
        Assert.Equal("ab", text.ToSingleLineString());
    }

    [Fact]
    public void MonthYearDateDropsDayAndTime()
    {
        var date = new MonthYearDate(new DateTime(2024, 3, 31, 23, 0, 0));
        // 31 March at 23:00 equals 1 March, so equality ignores day and time.
        Assert.Equal(new MonthYearDate(new DateTime(2024, 3, 1)), date);
        Assert.True(date < new MonthYearDate(new DateTime(2024, 4, 1)));
        // The text is a two-digit month, a dot and a two-digit year.
        Assert.Equal("03.24", date.ToString());
    }

    [Fact]
    public void UrlMustBeAbsoluteOrEmpty()
    {
        // Relative text is refused, while empty text is accepted and equals UrlString.Empty.
        Assert.False(UrlString.TryCreate("docs/index.html", out _));
        Assert.True(UrlString.TryCreate("", out var empty));
        Assert.Equal(UrlString.Empty, empty);
        Assert.Throws<ArgumentException>(() => UrlString.CreateOrThrow("docs"));
    }
}
