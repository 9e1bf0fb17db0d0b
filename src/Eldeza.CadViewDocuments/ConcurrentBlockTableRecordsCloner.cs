using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Clones a block table record with its entities into another database under a given name. A block the destination
/// already holds under that name is used as it is. A block holding proxy entities is never cloned (the block of that name
/// the destination may hold is handed back, with false); a nested block holding them is left out with its references
/// (<see cref="BlocksWithProxyCloningStrategy.DontCloneNestedBlocks"/>) or keeps the whole block from being cloned
/// (<see cref="BlocksWithProxyCloningStrategy.DontCloneAnyBlock"/>).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBlockTableRecordsCloner : IConcurrentBlockTableRecordsCloner
{
    /// <inheritdoc cref="IConcurrentBlockTableRecordsCloner.TryClone"/>
    public bool TryClone(ObjectId sourceRecordId, CadDatabaseCookie sourceDatabase, string destinationRecordName,
        CadDatabaseCookie destinationDatabase, OpenCadObjectService openCadObjectService,
        BlocksWithProxyCloningStrategy blocksWithProxyCloningStrategy, out ObjectId destinationRecordId)
    {
        Guard.ThrowIf.Argument.IsNull(sourceDatabase);
        Guard.ThrowIf.Argument.IsNull(destinationRecordName);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);
        Guard.ThrowIf.Argument.IsNull(openCadObjectService);

        using var destinationBlockTable = openCadObjectService.OpenBlockTableOrThrow(destinationDatabase, OpenMode.ForWrite);
        var existingRecordId = destinationBlockTable.Object.Has(destinationRecordName)
            ? destinationBlockTable.Object.GetAt(destinationRecordName)
            : ObjectId.Null;
        if (!TryCollectEntitiesToClone(sourceRecordId, openCadObjectService, blocksWithProxyCloningStrategy, out var entityIds))
        {
            destinationRecordId = existingRecordId;
            return false;
        }

        if (!existingRecordId.IsNull)
        {
            destinationRecordId = existingRecordId;
            return true;
        }

        using (var record = destinationBlockTable.Object.NewBlockTableEntry<IDbBlockTableRecord>().CreateBlockTableRecord(destinationRecordName).Append().ToCookie())
        {
            destinationRecordId = record.Object.ObjectId;
        }

        sourceDatabase.WblockCloneObjects(entityIds, destinationRecordId, destinationDatabase, DuplicateRecordCloning.Ignore, true, false);
        return true;
    }

    /// <summary>
    /// The block's entities to clone; false when the block cannot be opened or proxies keep it from being cloned.
    /// </summary>
    private static bool TryCollectEntitiesToClone(ObjectId recordId, OpenCadObjectService openCadObjectService,
        BlocksWithProxyCloningStrategy strategy, out List<ObjectId> entityIds)
    {
        entityIds = new List<ObjectId>();
        if (!openCadObjectService.TryOpen(recordId, OpenMode.ForRead, out IDbBlockTableRecord? record))
        {
            return false;
        }

        using var recordCookie = record.ToCookie();
        foreach (var entityId in record.NewIterator())
        {
            if (!openCadObjectService.TryOpen(entityId, OpenMode.ForRead, out ICadDbEntity? entity))
            {
                continue;
            }

            using var entityCookie = entity.ToCookie();
            if (entity.IsAProxy())
            {
                return false;
            }

            // A nested block is looked into for proxies; only its references are cloned here, the host clones the block
            // they insert along with them.
            if (entity is IDbBlockReference reference &&
                !TryCollectEntitiesToClone(reference.BlockTableRecord, openCadObjectService, strategy, out _))
            {
                if (strategy == BlocksWithProxyCloningStrategy.DontCloneAnyBlock)
                {
                    return false;
                }

                continue;
            }

            entityIds.Add(entityId);
        }

        return true;
    }
}
