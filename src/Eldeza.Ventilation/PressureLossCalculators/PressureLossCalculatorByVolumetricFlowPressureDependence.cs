/*
 * Turns a list of flow and pressure points into a range table and reads the pressure at a given
 * volumetric flow, returning it in pascals. Both equipment calculators in this folder call it with
 * a curve from the facade and the segment's air consumption.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.Utils.RangeTable;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.PressureLossCalculators;

internal static class PressureLossCalculatorByVolumetricFlowPressureDependence
{
    internal static bool TryCalculatePressureLoss(IReadOnlyList<VolumetricFlowPressurePair> pressureLossOnVolumetricFlowDependence,
                                                  VolumetricFlow volumetricFlow,
                                                  out Pascal pressureLoss)
    {
        Argument.IsNull(pressureLossOnVolumetricFlowDependence);
        // Capacity is preset to the number of points, and the points are added in list order.
        RangeTable<VolumetricFlow, Pressure>.Builder pressureLossTableBuilder = new(pressureLossOnVolumetricFlowDependence.Count);

        Pressure pressure;

        foreach (VolumetricFlowPressurePair pair in pressureLossOnVolumetricFlowDependence)
        {
            // If the builder rejects any point, the lookup is abandoned and zero is reported with
            // false.
            if (!pressureLossTableBuilder.TryAdd(pair.VolumetricFlow, pair.Pressure))
            {
                pressureLoss = Pascal.Zero;

                return false;
            }
        }

        // Keys are matched with the tolerant flow comparer, and values between points come from
        // the linear flow interpolator. A failed lookup also yields zero and false.
        if (pressureLossTableBuilder.Build(new VolumetricFlowComparer(),
                                           new VolumetricFlowPressureInterpolator()).TryGet(volumetricFlow,
                                                                                            out pressure))
        {
            pressureLoss = pressure.Pascal;

            return true;
        }

        pressureLoss = Pascal.Zero;

        return false;
    }
}
