/*
 * Resolves the model space block of a source view. It maps the view id to a database id, obtains
 * that database through the given provider, and pairs the database's space record id with the
 * document scale read from the view data cache. If either the id mapping or the database lookup
 * fails, it returns false with a default block.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Провайдер получения доступа к пространству модели видового блока.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClipSourceModelSpaceProvider : IConcurrentClipSourceBlockProvider
{
    private readonly IConcurrentViewDatabaseIdProvider _databaseIdProvider;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="databaseIdProvider">Поставщик идентификаторов баз данных видов</param>
    /// <param name="dwgViewDataCache">Кэш дополнительный данных видового блока</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="databaseIdProvider"/> равен <see langword="null"/>
    ///
    /// -or-
    ///
    /// <paramref name="dwgViewDataCache"/> равен <see langword="null"/>.
    /// </exception>
    public ConcurrentClipSourceModelSpaceProvider(IConcurrentViewDatabaseIdProvider databaseIdProvider,
        IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(databaseIdProvider);
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);

        _databaseIdProvider = databaseIdProvider;
        _dwgViewDataCache = dwgViewDataCache;
    }

    /// <inheritdoc />
    public Boolean TryGetSourceBlock(CadDatabaseProvider databaseProvider, OpenCadObjectService openCadObjectService,
        ViewId sourceViewId, out ClipSourceBlock sourceBlock)
    {
        // The database provider is asked only when a database id was found; either failure leaves
        // sourceBlock at its default and returns false.
        if (!_databaseIdProvider.TryGetDatabaseId(sourceViewId, out var databaseId) ||
            !databaseProvider.TryProvide(databaseId, out var database))
        {
            sourceBlock = default;
            return false;
        }

        var recordId = openCadObjectService.GetSpaceRecordId(database);
        // The scale step has no failure branch, so once the database is obtained the method always
        // returns true.
        var documentScale = _dwgViewDataCache.GetDocumentScaleOrDefault(sourceViewId);

        sourceBlock = new ClipSourceBlock(recordId, documentScale);

        return true;
    }
}
