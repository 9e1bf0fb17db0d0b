using Eldeza.HVAC.ValueObjects;
using Prisarix.Collections.WriteProtected.Constant.Set;

#nullable enable

namespace Eldeza.Ventilation.PointProviders;

/// <summary>
/// Holds the point tags that fixtures and linear ducts share, so the two providers always report
/// the same pair of points.
/// </summary>
internal static class LinearEquipmentPointProvider
{
    internal static readonly ConstantSet<ConnectionPointTag> PointTags =
        ConstantSet.Create(ConnectionPointTag.Trunk, ConnectionPointTag.End);
}
