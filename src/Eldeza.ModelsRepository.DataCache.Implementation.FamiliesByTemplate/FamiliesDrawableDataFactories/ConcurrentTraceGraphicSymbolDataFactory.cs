/*
 * Builds trace graphic symbol data. The base class supplies the bound instance, product instance
 * and family grip entries, and this factory adds the symbol's line type, offset points and
 * transformation to a TraceGraphicSymbolData. Unlike the element factory, it takes no folder
 * provider, because it resolves no file path.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTraceGraphicSymbolDataFactory
    : ConcurrentGraphicSymbolDataFactory<ITraceGraphicSymbol, ITraceGraphicSymbolData>
{
    public ConcurrentTraceGraphicSymbolDataFactory(IConcurrentGripGroupDataCacheController gripGroupDataCacheController)
        : base(gripGroupDataCacheController)
    {
        Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
    }

    /// <summary>
    /// All four inputs are required, so a null from the base class lookups is rejected here rather
    /// than stored in the data object.
    /// </summary>
    protected override ITraceGraphicSymbolData CreateGraphicSymbolData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips, IDataCacheEntry<IBoundProductInstanceData> boundInstanceDataEntry,
        IDataCacheEntry<IProductInstanceData> nestedInstance, ITraceGraphicSymbol graphicSymbol)
    {
        Guard.ThrowIf.Argument.IsNull(boundInstanceDataEntry);
        Guard.ThrowIf.Argument.IsNull(grips);
        Guard.ThrowIf.Argument.IsNull(nestedInstance);
        Guard.ThrowIf.Argument.IsNull(graphicSymbol);
            
        return new TraceGraphicSymbolData(grips, boundInstanceDataEntry, nestedInstance, graphicSymbol.LineType, graphicSymbol.OffsetPoints, graphicSymbol.Transformation);
    }

}
