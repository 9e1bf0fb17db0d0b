/*
 * Builds cached graphic symbol data for element families. Each entry combines the symbol's current
 * facade from ActualFacadeProvider, the grip group entries of its family, the bound and plain
 * product instance cache entries keyed by the symbol's hidden object id, and the symbol file path
 * resolved against the model folder. The product instance cache access is not injected: it arrives
 * through OnCacheCreated once that dependent cache exists, and CreateData guards against being
 * called before then.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Path = System.IO.Path;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// Данные кеша.
/// </summary>
[FamilyDataCacheController]
public sealed class ConcurrentElementGraphicSymbolDataCacheController :
    IConcurrentFamilyDataCacheController<IElementGraphicSymbol, IElementGraphicSymbolData>,
    IConcurrentDependentCacheCreatedListener<IProductInstanceData>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
    private readonly IGraphicSymbolFolderProvider _folderProvider;
    private readonly IConcurrentCacheAccess<IBoundProductInstanceData> _boundProductInstanceDataCacheAccess;

    /// <summary>
    /// Stays null until OnCacheCreated supplies the product instance cache access; only that method
    /// sets it.
    /// </summary>
    private IConcurrentCacheAccess<IProductInstanceData>? _productInstanceDataCacheAccess;

    /// <summary>
    /// Создает экземпляр.
    /// </summary>
    /// <param name="gripGroupDataCacheController"> Кеш данных групп точек привязки. </param>
    /// <param name="folderProvider"> Фабрика папок. </param>
    /// <param name="repository"> Репозиторий. </param>
    /// <param name="boundProductInstanceDataCacheAccess"> Доступ к кэшу обозначений привязки. </param>
    public ConcurrentElementGraphicSymbolDataCacheController(
        IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
        IGraphicSymbolFolderProvider folderProvider,
        IConcurrentRepository repository,
        IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
    {
        ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        ThrowIf.Argument.IsNull(folderProvider);
        _gripGroupDataCacheController = gripGroupDataCacheController;
        _folderProvider = folderProvider;
        _repository = repository;
        _boundProductInstanceDataCacheAccess = boundProductInstanceDataCacheAccess;
    }

    /// <inheritdoc />
    public SubscriberPriority Priority => SubscriberPriority.NormalPriority;

    /// <inheritdoc />
    public IElementGraphicSymbolData CreateData(
        FamilyFacadeWithPossibleUntrackedIndirectDependencies<IElementGraphicSymbol> data)
    {
        // Guards against a CreateData call made before OnCacheCreated, because the product
        // instance entry below depends on this access.
        ThrowIf.Field.IsNull(_productInstanceDataCacheAccess);

        // Uses the refreshed facade when one is needed, so the ids, path and transformation read
        // below come from the current family.
        var symbol = ActualFacadeProvider.GetFacade(data, _repository);

        // The null-forgiving operator relies on the guard above. This entry and the bound entry
        // passed below share one key, the hidden object id.
        var productInstanceEntry =
            _productInstanceDataCacheAccess!.GetOrAddDataCacheEntry(symbol.HiddenObjectId.AsUntyped());

        var gripGroups = _gripGroupDataCacheController.GetOrAddCacheEntries(symbol.FamilyId);

        // A null or empty path is passed on unchanged instead of being joined to the model folder,
        // so an unset symbol file stays unset. For example, "a.sym" becomes the model folder plus
        // "a.sym". A rooted path replaces the folder, as Path.Combine does.
        var graphicSymbolFileName = string.IsNullOrEmpty(symbol.GraphicSymbol.Path)
            ? symbol.GraphicSymbol.Path
            : Path.Combine(_folderProvider.ModelFolder, symbol.GraphicSymbol.Path);

        // The transformation is read through ISpaceDrawable, and the resize flag and mode are
        // copied straight from the facade.
        return new ElementGraphicSymbolData(
            gripGroups,
            _boundProductInstanceDataCacheAccess.GetOrAddDataCacheEntry(symbol.HiddenObjectId.AsUntyped()),
            productInstanceEntry,
            graphicSymbolFileName, ((ISpaceDrawable)symbol).Transformation,
            symbol.ResizeToFit, symbol.ResizeMode);
    }

    /// <inheritdoc />
    public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<IElementGraphicSymbol>>>
        ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
    {
        ThrowIf.Argument.IsNull(router);

        // Subscribes to symbol families from all products and from view templates, where every
        // instance family of a template is also subscribed.
        return ConstantList.Create(
            router.ForViewFamiliesFromAllProducts<IElementGraphicSymbol>(),
            router.ForViewFamiliesFromViewTemplateWithSubscriptionOnEveryInstanceFamily<IElementGraphicSymbol>());
    }

    /// <inheritdoc />
    public void OnCacheCreated(IConcurrentCacheAccess<IProductInstanceData> cacheAccess)
    {
        ThrowIf.Argument.IsNull(cacheAccess);
        // Keeps the access for later CreateData calls; a later call replaces the stored value.
        _productInstanceDataCacheAccess = cacheAccess;
    }
}
