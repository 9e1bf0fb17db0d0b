using Eldeza.CadPlatform.Cookies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Puts every entity of a block table record on one layer (a graphic symbol's block, cloned into a view's drawing,
/// onto the graphic symbols' layer).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentBlockTableRecordLayerSetter : IConcurrentBlockTableRecordLayerSetter
{
    /// <summary>
    /// Entities that cannot be opened for write are left on their layer.
    /// </summary>
    public void SetEntitiesLayer(ObjectId layerId, ObjectId mainBlockTableRecordId, OpenCadObjectService openCadObjectService)
    {
        Guard.ThrowIf.Argument.IsNull(openCadObjectService);

        if (!openCadObjectService.TryOpen<IDbBlockTableRecord>(mainBlockTableRecordId, OpenMode.ForRead, out var blockTableRecord))
        {
            return;
        }

        using var blockTableRecordCookie = blockTableRecord.ToCookie();
        foreach (var entityId in blockTableRecord.NewIterator())
        {
            if (openCadObjectService.TryOpen<ICadDbEntity>(entityId, OpenMode.ForWrite, out var entity))
            {
                using var entityCookie = entity.ToCookie();
                entity.SetLayer(layerId, true);
            }
        }
    }
}
