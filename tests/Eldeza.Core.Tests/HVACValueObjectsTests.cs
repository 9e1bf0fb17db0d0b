/*
 * Checks the default speed colour table (11 entries, the first at zero speed, speeds strictly
 * rising) and that the localized enum converter names a connection point tag from the resources.
 */
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Localization;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.HVAC.ValueObjects: the default speed colour legend and the connection point tags' names.
/// </summary>
public sealed class HVACValueObjectsTests
{
    [Fact]
    public void DefaultLegendStartsYellowAtZeroAndRisesInSpeed()
    {
        var table = ColorTableDefaultValueProvider.DefaultTable;
        Assert.Equal(11, table.Count);
        Assert.Equal(new SpeedColorPair(Speed.Zero, Color.FromSRgb(255, 242, 0, 255)), table[0]);
        var comparer = new SpeedComparer();
        // Zip pairs each entry with the next, giving 10 pairs for 11 entries, and each pair must
        // compare below zero, so speeds strictly increase.
        Assert.All(table.Zip(table.Skip(1)), pair => Assert.True(comparer.Compare(pair.First.Speed, pair.Second.Speed) < 0));
    }

    [Fact]
    public void ConnectionPointTagsAreNamedFromTheResources() =>
        Assert.Equal("Первое ответвление", new ConcurrentLocalizedEnumConverter<ConnectionPointTag>().Convert(ConnectionPointTag.FirstBranchPoint));
}
