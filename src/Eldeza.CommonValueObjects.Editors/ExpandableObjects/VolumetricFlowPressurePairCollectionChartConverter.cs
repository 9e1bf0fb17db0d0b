/*
 * Turns points from a chart editor into objects that each pair a volumetric flow with a pressure.
 * A point's X is read as the flow and its Y as the pressure. The caller-supplied delegates map the
 * raw numbers to CubicMeterPerSecond and Pascal before the value objects are built. Points with an
 * invalid coordinate are dropped, and a null list yields an empty array.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.Xceed.Wpf.Toolkit.ChartControl;
using Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System;
using System.Collections.Generic;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    internal sealed class VolumetricFlowPressurePairCollectionChartConverter : IChartConverter
    {
        /// <summary>
        /// Conversions between plain chart numbers and SI unit values, supplied by the caller; the
        /// constructor rejects a null for any of the four.
        /// </summary>
        private readonly Func<double, CubicMeterPerSecond> _cubicMeterPerSecondFromDoubleCreator;
        private readonly Func<CubicMeterPerSecond, double> _doubleFromCubicMeterPerSecondCreator;
        private readonly Func<double, Pascal> _pascalFromDoubleCreator;
        private readonly Func<Pascal, double> _doubleFromPascalCreator;

        /// <summary>
        /// Initializes new instance of <see cref="VolumetricFlowPressurePairCollectionChartConverter"/> class.
        /// </summary>
        /// <param name="cubicMeterPerSecondFromDoubleCreator">Creates a flow rate from a chart value.</param>
        /// <param name="doubleFromCubicMeterPerSecondCreator">Creates a chart value from a flow rate.</param>
        /// <param name="pascalFromDoubleCreator">Creates a pressure from a chart value.</param>
        /// <param name="doubleFromPascalCreator">Creates a chart value from a pressure.</param>
        public VolumetricFlowPressurePairCollectionChartConverter(
            Func<double, CubicMeterPerSecond> cubicMeterPerSecondFromDoubleCreator,
            Func<CubicMeterPerSecond, double> doubleFromCubicMeterPerSecondCreator,
            Func<double, Pascal> pascalFromDoubleCreator,
            Func<Pascal, double> doubleFromPascalCreator)
        {
            Guard.ThrowIf.Argument.IsNull(cubicMeterPerSecondFromDoubleCreator, nameof(cubicMeterPerSecondFromDoubleCreator));
            Guard.ThrowIf.Argument.IsNull(doubleFromCubicMeterPerSecondCreator, nameof(doubleFromCubicMeterPerSecondCreator));
            Guard.ThrowIf.Argument.IsNull(pascalFromDoubleCreator, nameof(pascalFromDoubleCreator));
            Guard.ThrowIf.Argument.IsNull(doubleFromPascalCreator, nameof(doubleFromPascalCreator));

            _cubicMeterPerSecondFromDoubleCreator = cubicMeterPerSecondFromDoubleCreator;
            _doubleFromCubicMeterPerSecondCreator = doubleFromCubicMeterPerSecondCreator;
            _pascalFromDoubleCreator = pascalFromDoubleCreator;
            _doubleFromPascalCreator = doubleFromPascalCreator;
        }
        
        /// <summary>
        /// Builds one collection object per valid point, in input order. For example, the points
        /// (0.5, 200), (invalid, 150) and (1.0, 120) give two objects, for 0.5 with 200 and 1.0
        /// with 120, each after passing through the delegates.
        /// </summary>
        public IReadOnlyList<object> ConvertToCollectionObjects(IReadOnlyList<ValidatablePoint> value)
        {
            if (value == null)
                return Array.Empty<VolumetricFlowPressurePairCollectionObject>();

            // The capacity is the input count, an upper bound because invalid points are skipped.
            var result = new List<VolumetricFlowPressurePairCollectionObject>(value.Count);
            foreach (var pair in value)
            {
                if (!pair.X.IsValid || !pair.Y.IsValid)
                    continue;

                // An exception from the delegates or from CreateOrThrow is not caught here, so one
                // failing point ends the whole call and no partial list is returned.
                var element = new VolumetricFlowPressurePairCollectionObject(
                    new VolumetricFlowPressurePair(VolumetricFlow.CreateOrThrow(_cubicMeterPerSecondFromDoubleCreator(pair.X.Value)),
                        Pressure.CreateOrThrow(_pascalFromDoubleCreator(pair.Y.Value))));
                result.Add(element);
            }

            return result;
        }
    }
}
