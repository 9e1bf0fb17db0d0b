/*
 * Formats a BoundingBox3D as a localized text made of two coordinate triples in millimeters, each
 * coordinate printed with up to three decimals.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class BoundingBoxToStringConverter : ToStringConverter<BoundingBox3D>
{
    protected override string ConvertInner(BoundingBox3D boundingBox)
    {
        var min = boundingBox.Min;
        var max = boundingBox.Max;
        // The Max corner is passed to Strings.BoundingBox first and the Min corner second;
        // swapping them changes which corner fills which placeholder.
        return Strings.BoundingBox(
            Strings.Position3DCoordinates(Strings.Mm, Format(max.X), Format(max.Y), Format(max.Z)),
            Strings.Position3DCoordinates(Strings.Mm, Format(min.X), Format(min.Y), Format(min.Z)));
    }

    /// <summary>
    /// Gives the bare millimeter number of a Meter; the unit label is supplied once per triple
    /// through Strings.Mm.
    /// </summary>
    private static string Format(Meter meter)
    {
        return ValueObjectsAccess.Meter.ValueInMillimeter(meter).ToString("0.###;-0.###;0");
    }
}
