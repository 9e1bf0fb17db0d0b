/*
 * Lazily creates one empty drawing database used to measure tables, and releases it on disposal.
 * TryProvide creates the database on the first call, keeps its id, and on every call asks the
 * environment's database provider for a cookie for that id. Disposal runs through the context
 * executor and releases the database only if an id exists and the provider still resolves it.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Eldeza.CadTableView;

/// <summary>
/// Хранит пустую базу чертежа для измерения рендер-структуры таблицы.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableMeasureDatabaseHolder : BaseDisposable, IConcurrentTableMeasureDatabaseHolder
{
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private CadDatabaseId? _databaseId;

    public ConcurrentTableMeasureDatabaseHolder(IConcurrentCadContextExecutor contextExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor);

        _contextExecutor = contextExecutor;
    }

    public bool TryProvide(CadEnvironment cadEnvironment, [MaybeNullWhen(false)] out CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        // The database is created only while no id is stored; later calls reuse the id even when a
        // different CadEnvironment is passed.
        _databaseId ??= cadEnvironment.DocManager.CreateEmptyDatabase();
        // A false result leaves the stored id in place, so no new database is created on the next
        // call.
        return cadEnvironment.CadDatabaseProvider.TryProvide(_databaseId, out database);
    }

    protected override void FreeManagedResources()
    {
        _contextExecutor.Execute(cadEnvironment =>
        {
            if (_databaseId is not null && cadEnvironment.CadDatabaseProvider.TryProvide(_databaseId, out CadDatabaseCookie? database))
            {
                cadEnvironment.DocManager.ReleaseDatabase(database);
            }
        }, CancellationToken.None);
    }
}
