/*
 * Stores resolved line type ids for each database id and answers line type lookups from them for
 * everything in one project scope. Set writes entries and Remove drops them, and the concurrent
 * dictionary lets lookups run at the same time as these updates.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using NonBlocking;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLineTypeIdsCache
    : IConcurrentLineTypeIdsCache,
        IConcurrentLineTypeObjectIdProvider
{
    private readonly ConcurrentDictionary<CadDatabaseId, DatabaseLineTypeIds> _lineTypeIds = new();

    public void Set(CadDatabaseId databaseId,
                    DatabaseLineTypeIds lineTypeIds)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Guard.ThrowIf.Argument.IsNull(lineTypeIds);

        // Setting an id that is already present overwrites the earlier entry instead of throwing.
        _lineTypeIds[databaseId] = lineTypeIds;
    }

    public void Remove(CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        _lineTypeIds.TryRemove(databaseId,
                               out _);
    }

    public ObjectId GetLineTypeIdOrDefault(CadDatabaseCookie database,
                                           LineType lineType)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        // A database with no entry, for example one not yet set or already removed, falls back to
        // its predefined line type id or continuous, using no per-database data.
        if (!_lineTypeIds.TryGetValue(database.Id,
                                      out var databaseLineTypeIds))
        {
            return DatabaseLineTypeIds.GetPredefinedIdOrContinuous(database,
                                                                   lineType);
        }

        return databaseLineTypeIds.GetIdOrContinuous(lineType);
    }
}
