/*
 * Builds cached drawable data for graphic symbols of families. The generic base takes a symbol and
 * looks up three things: the bound product instance entry and the product instance entry, both
 * keyed by the symbol's HiddenObjectId, and the grip group entries, keyed by its FamilyId. It then
 * hands these to an abstract overload that each concrete factory implements. The element factory's
 * overload resolves the symbol's file path against the model folder. It then builds an
 * ElementGraphicSymbolData from the entries and from the symbol's transformation and resize
 * settings.
 */
using System.Collections.Generic;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentElementGraphicSymbolDataFactory
    : ConcurrentGraphicSymbolDataFactory<IElementGraphicSymbol, IElementGraphicSymbolData>
{
    /// <summary>
    /// Supplies ModelFolder, the base that relative symbol paths are resolved against.
    /// </summary>
    private readonly IGraphicSymbolFolderProvider _folderProvider;

    public ConcurrentElementGraphicSymbolDataFactory(IConcurrentGripGroupDataCacheController gripGroupDataCacheController, IGraphicSymbolFolderProvider folderProvider)
        : base(gripGroupDataCacheController)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        Guard.ThrowIf.Argument.IsNull(folderProvider);
        _folderProvider = folderProvider;
    }

    /// <summary>
    /// All four inputs must be non-null. The inner graphicSymbol.GraphicSymbol object is
    /// dereferenced for its Path without a check of its own.
    /// </summary>
    protected override IElementGraphicSymbolData CreateGraphicSymbolData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips, IDataCacheEntry<IBoundProductInstanceData> boundInstanceDataEntry,
        IDataCacheEntry<IProductInstanceData> nestedInstance, IElementGraphicSymbol graphicSymbol)
    {
        Guard.ThrowIf.Argument.IsNull(boundInstanceDataEntry);
        Guard.ThrowIf.Argument.IsNull(grips);
        Guard.ThrowIf.Argument.IsNull(nestedInstance);
        Guard.ThrowIf.Argument.IsNull(graphicSymbol);
            
        // A null or empty Path is passed through as is, so a symbol without a file gets no made-up
        // folder path. Any other Path is joined to ModelFolder: for example, folder "Models" and
        // path "a.sym" give "Models" plus the platform separator plus "a.sym". Path.Combine
        // returns a rooted Path unchanged.
        var graphicSymbolPath = string.IsNullOrEmpty(graphicSymbol.GraphicSymbol.Path)
            ? graphicSymbol.GraphicSymbol.Path
            : Path.Combine(_folderProvider.ModelFolder, graphicSymbol.GraphicSymbol.Path);
            
        return new ElementGraphicSymbolData(grips, boundInstanceDataEntry, nestedInstance, graphicSymbolPath, graphicSymbol.Transformation, graphicSymbol.ResizeToFit, graphicSymbol.ResizeMode);
    }
}

/// <summary>
/// Holds the lookup step shared by the symbol data factories: the public method gathers the cache
/// entries, and the protected overload decides which concrete data object is built from them.
/// </summary>
internal abstract class ConcurrentGraphicSymbolDataFactory<TGraphicSymbol, TGraphicSymbolData>
    : IConcurrentGraphicSymbolDataFactory<TGraphicSymbol, TGraphicSymbolData>
    where TGraphicSymbol : class, IGraphicSymbol
    where TGraphicSymbolData : class, IGraphicSymbolData
{
    private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;

    protected abstract TGraphicSymbolData CreateGraphicSymbolData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips, IDataCacheEntry<IBoundProductInstanceData> boundInstanceDataEntry,
        IDataCacheEntry<IProductInstanceData> nestedInstance, TGraphicSymbol graphicSymbol);

    protected ConcurrentGraphicSymbolDataFactory(IConcurrentGripGroupDataCacheController gripGroupDataCacheController)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        _gripGroupDataCacheController = gripGroupDataCacheController;
    }
        
    /// <summary>
    /// The three arguments are checked first, so a null access or symbol fails before any cache is
    /// touched.
    /// </summary>
    public TGraphicSymbolData CreateGraphicSymbolData(IConcurrentCacheAccess<IBoundProductInstanceData> boundInstanceDataAccess, IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess, TGraphicSymbol graphicSymbol)
    {
        Guard.ThrowIf.Argument.IsNull(boundInstanceDataAccess);
        Guard.ThrowIf.Argument.IsNull(productInstanceDataCacheAccess);
        Guard.ThrowIf.Argument.IsNull(graphicSymbol);
            
        // Both instance lookups use the same HiddenObjectId converted to an untyped id, so the
        // bound entry and the product instance entry refer to the same hidden object.
        var boundInstanceDataEntry = boundInstanceDataAccess.GetOrAddDataCacheEntry(graphicSymbol.HiddenObjectId.AsUntyped());
        var nestedInstanceData = productInstanceDataCacheAccess.GetOrAddDataCacheEntry(graphicSymbol.HiddenObjectId.AsUntyped());
        // Grip groups are keyed by the symbol's FamilyId rather than by an instance id.
        var grips = _gripGroupDataCacheController.GetOrAddCacheEntries(graphicSymbol.FamilyId);
        return CreateGraphicSymbolData(grips, boundInstanceDataEntry, nestedInstanceData, graphicSymbol);
    }

}
