/*
 * Turns chart points into editable speed-pressure rows. Each point's X is read as a speed and its
 * Y as a pressure. The injected functions turn the raw doubles into MeterPerSecond and Pascal
 * values. Those are then wrapped in Speed and Pressure and paired into a
 * SpeedPressurePairCollectionObject. The constructor checks that all four conversion functions are
 * non-null before storing them.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

internal sealed class SpeedPressurePairCollectionChartConverter : Eldeza.Xceed.Wpf.Toolkit.ChartControl.IChartConverter
{
    private readonly Func<double, MeterPerSecond> _meterPerSecondFromDoubleCreator;
    private readonly Func<MeterPerSecond, double> _doubleFromMeterPerSecondCreator;
    private readonly Func<double, Pascal> _pascalFromDoubleCreator;
    private readonly Func<Pascal, double> _doubleFromPascalCreator;

    public SpeedPressurePairCollectionChartConverter(
        Func<double, MeterPerSecond> meterPerSecondFromDoubleCreator,
        Func<MeterPerSecond, double> doubleFromMeterPerSecondCreator,
        Func<double, Pascal> pascalFromDoubleCreator,
        Func<Pascal, double> doubleFromPascalCreator)
    {
        Guard.ThrowIf.Argument.IsNull(meterPerSecondFromDoubleCreator, nameof(meterPerSecondFromDoubleCreator));
        Guard.ThrowIf.Argument.IsNull(doubleFromMeterPerSecondCreator, nameof(doubleFromMeterPerSecondCreator));
        Guard.ThrowIf.Argument.IsNull(pascalFromDoubleCreator, nameof(pascalFromDoubleCreator));
        Guard.ThrowIf.Argument.IsNull(doubleFromPascalCreator, nameof(doubleFromPascalCreator));

        _meterPerSecondFromDoubleCreator = meterPerSecondFromDoubleCreator;
        _doubleFromMeterPerSecondCreator = doubleFromMeterPerSecondCreator;
        _pascalFromDoubleCreator = pascalFromDoubleCreator;
        _doubleFromPascalCreator = doubleFromPascalCreator;
    }

    /// <summary>
    /// A null input yields an empty array, not null. Relying on read-only list covariance, it is
    /// returned as a list of objects.
    /// </summary>
    public IReadOnlyList<object> ConvertToCollectionObjects(IReadOnlyList<ValidatablePoint>? value)
    {
        if (value == null)
        {
            return Array.Empty<SpeedPressurePairCollectionObject>();
        }

        // Capacity is set to the input count, which is an upper bound because invalid points are
        // dropped.
        var collectionObjects = new List<SpeedPressurePairCollectionObject>(value.Count);

        foreach (var item in value)
        {
            // Points with either coordinate invalid are skipped, so three points with an invalid
            // middle Y give two rows.
            if (item.X.IsValid && item.Y.IsValid)
            {
                // An exception from either CreateOrThrow call leaves the method, and no partial
                // list is returned.
                var collectionObject = new SpeedPressurePairCollectionObject(new SpeedPressurePair(
                    Speed.CreateOrThrow(_meterPerSecondFromDoubleCreator(item.X.Value)),
                    Pressure.CreateOrThrow(_pascalFromDoubleCreator(item.Y.Value))));
                collectionObjects.Add(collectionObject);
            }
        }

        return collectionObjects;
    }
}
