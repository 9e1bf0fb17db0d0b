/*
 * Orders volumetric flows with a tolerance, so flows within VolumetricFlow.Epsilon of each other
 * compare as equal and give 0.
 */
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Ventilation.PressureLossCalculators;

/// <summary>
///     Сравнение расхода
/// </summary>
internal sealed class VolumetricFlowComparer : IComparer<VolumetricFlow>
{
    /// <inheritdoc />
    public int Compare(VolumetricFlow x, VolumetricFlow y)
    {
        if (x.GreaterThan(y, VolumetricFlow.Epsilon))
            return 1;

        return x.LessThan(y, VolumetricFlow.Epsilon) ? -1 : 0;
    }
}
