/*
 * Decides whether a clip-zone height counts as flat, meaning at most twice the 1 mm source gap
 * within Length.Epsilon.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.ViewReferences;

public static class ClipZoneHeight
{
    public static bool IsFlat(Length height)
    {
        Guard.ThrowIf.Argument.IsNull(height, nameof(height));
        return height.LessThanOrEqual(
            FlatZoneHeight, Length.Epsilon);
    }

    public static readonly Length SourceContentVerticalGap =
        Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(1));

    /// <summary>
    /// Declared after the gap because static initializers run in textual order.
    /// </summary>
    private static readonly Length FlatZoneHeight = Length.CreateOrThrow(
        SourceContentVerticalGap * 2);
}
