/*
 * Builds the graphic-symbol data entry for element symbols. It resolves the symbol file path
 * against the model folder, then packs that path, the symbol's transformation and its resize
 * settings into ElementGraphicSymbolData along with the bound-instance and product-instance
 * entries. The result is returned as a cacheless entry keyed by the symbol's family id.
 */
using System.IO;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
internal sealed class ElementGraphicSymbolDataCreator : IGraphicSymbolDataCreator
{
    private readonly IGraphicSymbolFolderProvider _folderProvider;

    public ElementGraphicSymbolDataCreator( IGraphicSymbolFolderProvider folderProvider )
    {
        Guard.ThrowIf.Argument.IsNull( folderProvider );
        _folderProvider = folderProvider;
    }

    #region Implementation of IGraphicSymbolDataCreator

    /// <summary>
    /// ConcurrentGraphicSymbolDataCreator keys its creators by this type and hands this creator
    /// every symbol that implements it.
    /// </summary>
    public Type FamilyInterfaceType => typeof( IElementGraphicSymbol );

    public IDataCacheEntry<IGraphicSymbolData> Create( IDataCacheEntry<IBoundProductInstanceData> boundInstanceEntry,
                                                       IGraphicSymbol                             graphicSymbol,
                                                       IDataCacheEntry<IProductInstanceData>      productInstanceData )
    {
        Guard.ThrowIf.Argument.IsNull( boundInstanceEntry );
        Guard.ThrowIf.Argument.IsNull( productInstanceData );
        Guard.ThrowIf.Argument.IsNull( graphicSymbol );

        // Only symbols of this interface carry the path and resize settings read below, so any
        // other symbol type throws rather than producing partial data.
        if( graphicSymbol is not IElementGraphicSymbol marksGraphicSymbol )
            throw new InvalidOperationException( $"Unsupported type: {graphicSymbol.GetType()}" );

        // A null or empty path is kept as is, so it is never turned into the bare model folder; a
        // relative path such as "a.dwg" becomes the model folder combined with it, while a rooted
        // path comes back unchanged from Path.Combine.
        var path = string.IsNullOrEmpty( marksGraphicSymbol.GraphicSymbol.Path )
                       ? marksGraphicSymbol.GraphicSymbol.Path
                       : Path.Combine( _folderProvider.ModelFolder, marksGraphicSymbol.GraphicSymbol.Path );

        // No grip groups are exported for these symbols, so an empty array is passed.
        var data = new ElementGraphicSymbolData( Array.Empty<IDataCacheEntry<GripGroup>>(),
                                                 boundInstanceEntry,
                                                 productInstanceData,
                                                 path,
                                                 marksGraphicSymbol.Transformation,
                                                 marksGraphicSymbol.ResizeToFit,
                                                 marksGraphicSymbol.ResizeMode );

        return CachelessDataCacheEntry.FromData<IElementGraphicSymbolData>( graphicSymbol.FamilyId.AsUntyped(), data );
    }

    #endregion
}
