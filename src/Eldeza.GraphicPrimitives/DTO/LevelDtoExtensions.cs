using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// Reads the extent of a <see cref="LevelDto" />.
/// </summary>
public static class LevelDtoExtensions
{
    /// <summary>
    /// Gets the level's extent in plan, in the model's units; a level whose extent is not finite or
    /// whose minimum exceeds its maximum (a storey of a model without shapes) yields none.
    /// </summary>
    public static bool TryGetBoundary(this LevelDto level, out Boundary boundary)
    {
        ThrowIf.Argument.IsNull(level);

        if (!double.IsFinite(level.MinX) || !double.IsFinite(level.MinY) || !double.IsFinite(level.MaxX) || !double.IsFinite(level.MaxY)
            || level.MinX > level.MaxX || level.MinY > level.MaxY)
        {
            boundary = default;
            return false;
        }

        boundary = new Boundary(FromMillimeter(level.MinX), FromMillimeter(level.MinY), FromMillimeter(level.MaxX), FromMillimeter(level.MaxY));
        return true;
    }

    private static Prisarix.Common.InternationalSystemOfUnits.Meter FromMillimeter(double millimeters) =>
        ValueObjectsAccess.Meter.FromMeter(millimeters / 1000d);
}
