/*
 * Tells whether a product instance is excluded, in a given view, from having leaders or graphic
 * symbols applied by view templates. The per-view blacklists come from a concurrent data cache.
 * Both checks look up the cache by the untyped view id and then test membership in the matching
 * exclusion set. A view with no cached entry counts as excluding nothing.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentSpaceDwgViewBlacklistChecker : IConcurrentSpaceDwgViewBlacklistChecker
{
    /// <summary>
    /// The cache holds one set of blacklists per view, keyed by the untyped view id.
    /// </summary>
    private readonly IConcurrentDataCache<ISpaceDwgViewBlacklistsForViewTemplate> _blacklistsCache;

    public ConcurrentSpaceDwgViewBlacklistChecker( IConcurrentDataCache<ISpaceDwgViewBlacklistsForViewTemplate> blacklistsCache )
    {
        Guard.ThrowIf.Argument.IsNull( blacklistsCache );

        _blacklistsCache = blacklistsCache;
    }


    public bool IsProductInstanceExcludedFromApplyingLeadersByViewTemplates(ViewId              viewId           , 
                                                                            ProductInstanceId   productInstanceId)
    {
        if ( _blacklistsCache.TryGetCachedData( viewId.AsUntyped()                                        , 
                                                out var blacklist ) )
        {
            // Leader exclusions and graphic symbol exclusions are separate sets, so an instance
            // can be excluded from one kind and not the other.
            return blacklist.ProductInstanceExcludesFromApplyingLeadersByViewTemplates.Contains( productInstanceId );
        }

        // A view with no cached entry is treated as having no exclusions, so callers cannot tell
        // an uncached view from one with an empty blacklist.
        return false;
    }

    public bool IsProductInstanceExcludedFromApplyingGraphicSymbolByViewTemplates(ViewId              viewId           , 
                                                                                  ProductInstanceId   productInstanceId)
    {
        if ( _blacklistsCache.TryGetCachedData( viewId.AsUntyped()                                        , 
                                                out var blacklist ) )
        {
            return blacklist.ProductInstanceExcludesFromApplyingGraphicSymbolByViewTemplates.Contains( productInstanceId );
        }

        // Returns false for an uncached view, the same as the leader check does.
        return false;
    }
}
