/*
 * Reads the attribute definitions of a frame block into markers keyed by tag, each holding the
 * definition's position and rotation. The block's entities are opened through the given service.
 * Each entity stays open, under its cookie, only while it is inspected. Every other kind of entity
 * is skipped.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadViewDocuments.Stamps;

internal static class StampFrameMarkers
{
    public static ConstantDictionary<string, StampFrameMarker> Read(OpenCadObjectService openCadObjectService, IDbBlockTableRecord frameBlock)
    {
        Guard.ThrowIf.Argument.IsNull(frameBlock);

        ConstantDictionary<string, StampFrameMarker>.Builder markers = ConstantDictionary.CreateBuilder<string, StampFrameMarker>();
        using (CadDbObjectIterator<ICadDbEntity> frameEntityIterator = openCadObjectService.OpenEntitiesOrThrow(frameBlock))
            foreach (ICadDbEntity frameEntity in frameEntityIterator)
                using (var dbObjectCookie = frameEntity.ToCookie())
                {
                    // Entities that are not attribute definitions, and definitions with a null
                    // tag, give no marker.
                    if (frameEntity is not IDbAttributeDefinition attributeDefinition || attributeDefinition.Tag == null)
                        continue;

                    // Because TryAdd is used, a repeated tag does not replace the marker already
                    // stored for it.
                    markers.TryAdd(attributeDefinition.Tag, new(attributeDefinition.Position, attributeDefinition.Rotation));
                }

        return markers.MoveToConstant();
    }
}
