using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Extensions;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

/// <summary>
/// Keeps one instance per project lifetime scope, so the creator lookup table is built once per
/// project.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof( IProjectLifetimeTag ))]
internal sealed class ConcurrentGraphicSymbolDataCreator : IConcurrentGraphicSymbolDataCreator
{
    private readonly ConstantDictionary<Type, IGraphicSymbolDataCreator> _graphicSymbolDataCreators;
    private readonly IBoundInstanceDataCreator _boundInstanceDataCreator;

    public ConcurrentGraphicSymbolDataCreator( IReadOnlyList<IGraphicSymbolDataCreator> graphicSymbolDataCreators,
                                               IBoundInstanceDataCreator               boundInstanceDataCreator )
    {
        Guard.ThrowIf.Argument.IsNull( boundInstanceDataCreator );
        Guard.ThrowIf.Argument.IsNull( graphicSymbolDataCreators );
        
        _boundInstanceDataCreator = boundInstanceDataCreator;

        // Keys each creator by its FamilyInterfaceType, which is the type the dispatch in
        // TryCreate looks up.
        _graphicSymbolDataCreators =
            graphicSymbolDataCreators.ToConstantDictionary( creator => creator.FamilyInterfaceType );
    }


    #region Implementation of IConcurrentGraphicSymbolDataCreator

    /// <summary>
    /// Returns false with a null entry for hidden symbols and for symbols whose bound instance has
    /// no product instances. Otherwise it returns true with the entry built by the matching
    /// creator.
    /// </summary>
    public bool TryCreate( IGraphicSymbol graphicSymbol,
                           IRepositoryReadAccess readConnection,
                           ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas,
                           [MaybeNullWhen(false)] out IDataCacheEntry<IGraphicSymbolData> graphicSymbolEntry)
    {
        graphicSymbolEntry = default;

        // Hidden symbols are skipped before any repository read is made.
        if( !graphicSymbol.IsVisible )
            return false;

        var (boundInstanceEntry, newProducts) = _boundInstanceDataCreator.Create( graphicSymbol.BoundInstance, readConnection );

        var locBoundInstanceData = boundInstanceEntry.Data;
        
        // Each product instance id of the bound instance must already be a key in
        // productInstanceDatas, or the indexer lookup fails. When several ids are present, the
        // entry with the highest TdDefinition.Version is used.
        var productInstanceData = locBoundInstanceData.GetProductInstances()
                                                      .Select( instanceId => productInstanceDatas[instanceId] )
                                                      .MaxBy( entry => entry.Data.TdDefinition.Version );
        
        // MaxBy on an empty sequence of reference-type entries yields null, so this branch covers
        // a bound instance with no product instances.
        if( productInstanceData is null )
            return false;

        // Matches the exact runtime type of the symbol, not the interfaces it implements. Any
        // other type falls back to the creator registered for IGraphicSymbol.
        var graphicSymbolDataCreator =
            _graphicSymbolDataCreators.TryGetValue( graphicSymbol.GetType(), out var builder )
                ? builder
                : _graphicSymbolDataCreators[typeof( IGraphicSymbol )];

        graphicSymbolEntry = graphicSymbolDataCreator.Create( boundInstanceEntry, graphicSymbol, productInstanceData );
        
        foreach( var productInstanceEntry in newProducts )
            productInstanceDatas = productInstanceDatas.SetItem( productInstanceEntry.Data.ProductInstanceId,
                                                                 productInstanceEntry );

        return true;
    }

    #endregion
}
