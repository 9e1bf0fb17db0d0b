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
    /// Returns false with a null entry for a symbol whose hidden (bound) instance has no product
    /// instance data here. Otherwise it returns true with the entry built by the creator of the
    /// symbol's facade type.
    /// </summary>
    public bool TryCreate( IGraphicSymbol graphicSymbol,
                           IRepositoryReadAccess readConnection,
                           ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas,
                           [MaybeNullWhen(false)] out IDataCacheEntry<IGraphicSymbolData> graphicSymbolEntry)
    {
        graphicSymbolEntry = default;

        // The symbol is bound to the instance it hides: its data must be among the exported ones.
        if( !productInstanceDatas.TryGetValue( graphicSymbol.HiddenObjectId, out var productInstanceData ) )
            return false;

        var boundInstanceEntry = _boundInstanceDataCreator.Create( readConnection, productInstanceData );

        // The symbol is a facade object: its creator is the one whose facade type it implements.
        var graphicSymbolDataCreator =
            _graphicSymbolDataCreators.Values.FirstOrDefault( creator => creator.FamilyInterfaceType.IsInstanceOfType( graphicSymbol ) )
            ?? _graphicSymbolDataCreators[typeof( IGraphicSymbol )];

        graphicSymbolEntry = graphicSymbolDataCreator.Create( boundInstanceEntry, graphicSymbol, productInstanceData );

        return true;
    }

    #endregion
}
