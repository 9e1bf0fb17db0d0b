/*
 * Stores the text style ids read at attach time for each database id and answers text style
 * lookups within the project scope. A database with no entry falls back to its current text style.
 * A cached entry returns the requested style's id, or the current one.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using NonBlocking;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTextStyleIdsCache
    : IConcurrentTextStyleIdsCache,
        IConcurrentTextStyleObjectIdProvider
{
    private readonly ConcurrentDictionary<CadDatabaseId, DatabaseTextStyleIds> _textStyleIds = new();

    public void Set(CadDatabaseId databaseId,
                    DatabaseTextStyleIds textStyleIds)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Guard.ThrowIf.Argument.IsNull(textStyleIds);

        // Set replaces any existing entry, so attaching the same database again refreshes its ids.
        _textStyleIds[databaseId] = textStyleIds;
    }

    public void Remove(CadDatabaseId databaseId)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);

        // TryRemove ignores ids that are not present, so detaching a database that was never
        // cached does no harm.
        _textStyleIds.TryRemove(databaseId,
                                out _);
    }

    public ObjectId GetTextStyleIdOrDefault(CadDatabaseCookie database,
                                            TextStyle textStyle)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        if (!_textStyleIds.TryGetValue(database.Id,
                                       out var databaseTextStyleIds))
        {
            return database.GetCurrentTextStyleId();
        }

        return databaseTextStyleIds.GetIdOrCurrent(textStyle);
    }
}
