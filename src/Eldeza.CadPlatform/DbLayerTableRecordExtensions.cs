/*
 * Reads a layer record's frozen, off and plottable flags into a LayerVisibilityState, after
 * rejecting a null record.
 */
using JetBrains.Annotations;

namespace Eldeza.CadPlatform;

public static class DbLayerTableRecordExtensions
{
    [Pure]
    public static LayerVisibilityState GetVisibilityState(this Prisarix.CadInterop.Objects.Primitives.IDbLayerTableRecord layerTableRecord)
    {
        Guard.ThrowIf.Argument.IsNull(layerTableRecord);

        return new LayerVisibilityState(layerTableRecord.IsFrozen, layerTableRecord.IsOff, layerTableRecord.IsPlottable);
    }
}
