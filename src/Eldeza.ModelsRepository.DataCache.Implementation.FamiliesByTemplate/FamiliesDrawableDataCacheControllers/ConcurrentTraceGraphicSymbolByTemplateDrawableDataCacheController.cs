using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Eldeza.DataCacheControllers;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers
{
    /// <summary>
    /// Represents controller of concurrent trace graphic symbol drawable data cache.
    /// </summary>
    [InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
    internal sealed class ConcurrentTraceGraphicSymbolByTemplateDrawableDataCacheController : ConcurrentGraphicSymbolByTemplateDrawableDataCacheController<ITraceGraphicSymbol, ITraceGraphicSymbolData>
    {
        #region Instance constructor
        /// <summary>
        /// Initializes new <see cref="ConcurrentTraceGraphicSymbolByTemplateDrawableDataCacheController"/> instance.
        /// </summary>
        /// <param name="boundInstanceDataAccess">Concurrent bound product instance graphic data cache access.</param>
        /// <param name="productInstanceDataCacheAccess">Concurrent product instance graphic data cache access.</param>
        /// <param name="graphicSymbolDataCache">Concurrent graphic symbol graphic data cache.</param>
        /// <param name="graphicSymbolDataFactory">Graphic symbol drawable data factory.</param>
        public ConcurrentTraceGraphicSymbolByTemplateDrawableDataCacheController( IConcurrentCacheAccess<IBoundProductInstanceData> boundInstanceDataAccess, IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess,
            IConcurrentDataCacheInternal<ITraceGraphicSymbolData> graphicSymbolDataCache, IConcurrentGraphicSymbolDataFactory<ITraceGraphicSymbol, ITraceGraphicSymbolData> graphicSymbolDataFactory ) :
            base( productInstanceDataCacheAccess, graphicSymbolDataCache, graphicSymbolDataFactory, boundInstanceDataAccess )
        {
            // The base call passes these arguments in a different order from this constructor:
            // product instance access comes first and bound instance access comes last. Check that
            // order against the base signature whenever a parameter is added or moved.
            ThrowIf.Argument.IsNull( boundInstanceDataAccess, nameof( boundInstanceDataAccess ) );
            ThrowIf.Argument.IsNull( productInstanceDataCacheAccess, nameof( productInstanceDataCacheAccess ) );
            // These guards run after the base constructor, so they only add a named argument check
            // on top of whatever the base does with a null.
            ThrowIf.Argument.IsNull( graphicSymbolDataCache, nameof( graphicSymbolDataCache ) );
            ThrowIf.Argument.IsNull( graphicSymbolDataFactory, nameof( graphicSymbolDataFactory ) );
        }
        #endregion
    }
}
