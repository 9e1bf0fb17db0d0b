/*
 * Builds the graphic-symbol data entry for trace symbols. It copies the line type, offset points
 * and transformation into TraceGraphicSymbolData together with the bound-instance and
 * product-instance entries. Unlike the element creator it needs no folder lookup. The data is
 * returned as a cacheless entry keyed by the symbol's family id.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
internal sealed class TraceGraphicSymbolDataCreator : IGraphicSymbolDataCreator
{
    #region Implementation of IGraphicSymbolDataCreator

    /// <summary>
    /// This is the key ConcurrentGraphicSymbolDataCreator uses to select this creator for a symbol
    /// that implements it.
    /// </summary>
    public Type FamilyInterfaceType => typeof( ITraceGraphicSymbol );

    public IDataCacheEntry<IGraphicSymbolData> Create( IDataCacheEntry<IBoundProductInstanceData> boundInstanceEntry,
                                                       IGraphicSymbol                             graphicSymbol,
                                                       IDataCacheEntry<IProductInstanceData>      productInstanceData )
    {
        Guard.ThrowIf.Argument.IsNull( boundInstanceEntry );
        Guard.ThrowIf.Argument.IsNull( productInstanceData );
        Guard.ThrowIf.Argument.IsNull( graphicSymbol );

        // Any symbol that is not a trace symbol has none of the trace fields, so it throws instead
        // of building an entry.
        if( graphicSymbol is not ITraceGraphicSymbol traceGraphicSymbol )
            throw new InvalidOperationException( $"Unsupported type: {graphicSymbol.GetType()}" );

        // Grip groups are passed as an empty array, the same as for element symbols.
        var traceGraphicSymbolData = new TraceGraphicSymbolData( Array.Empty<IDataCacheEntry<GripGroup>>(),
                                                                 boundInstanceEntry,
                                                                 productInstanceData,
                                                                 traceGraphicSymbol.LineType,
                                                                 traceGraphicSymbol.OffsetPoints,
                                                                 traceGraphicSymbol.Transformation );

        // The entry is typed as the trace-data interface and keyed by the untyped family id.
        return CachelessDataCacheEntry.FromData<ITraceGraphicSymbolData>( graphicSymbol.FamilyId.AsUntyped(),
                                                                          traceGraphicSymbolData );
    }

    #endregion
}
