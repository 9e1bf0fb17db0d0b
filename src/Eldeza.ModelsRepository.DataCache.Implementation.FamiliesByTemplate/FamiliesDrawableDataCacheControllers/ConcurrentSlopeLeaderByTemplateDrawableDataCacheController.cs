/*
 * Specializes the shared leader controller base for slope leaders by passing it a concurrent
 * ILeaderGraphicData<ISlopeLeader> cache and a matching leader data factory; all behavior comes
 * from the base. The container attribute requests one instance for each lifetime scope that
 * matches IProjectLifetimeTag.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers
{
    /// <summary>
    /// Represents controller of concurrent slope leader drawable data cache.
    /// </summary>
    [InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
    internal sealed class ConcurrentSlopeLeaderByTemplateDrawableDataCacheController : ConcurrentLeaderByTemplateDrawableDataCacheControllerBase<ISlopeLeader, ILeaderGraphicData<ISlopeLeader>>
    {
        #region Instance constructor
        /// <summary>
        /// Initializes new <see cref="ConcurrentSlopeLeaderByTemplateDrawableDataCacheController"/> instance.
        /// </summary>
        /// <param name="leaderDataCache">Concurrent leader graphic data cache.</param>
        /// <param name="leaderDataFactory">Leader drawable data factory.</param>
        public ConcurrentSlopeLeaderByTemplateDrawableDataCacheController( IConcurrentDataCacheInternal<ILeaderGraphicData<ISlopeLeader>> leaderDataCache,
            IConcurrentLeaderDataFactory<ISlopeLeader, ILeaderGraphicData<ISlopeLeader>> leaderDataFactory ) : base( leaderDataCache, leaderDataFactory )
        {
            // C# runs the base constructor first, so both arguments have already been passed to
            // the base before these guards reject a null.
            ThrowIf.Argument.IsNull( leaderDataCache, nameof( leaderDataCache ) );
            ThrowIf.Argument.IsNull( leaderDataFactory, nameof( leaderDataFactory ) );
        }
        #endregion
    }
}
