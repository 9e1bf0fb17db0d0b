/*
 * Keeps a set of ids spread over one concurrent context tree per repository object id, with both
 * keys taken from each id through the two functions given to the constructor. AddId stores an id
 * at its context in its object's tree. RemoveId clears the data there. IterateSubContexts walks
 * the subtree under an id's context and hands the stored ids to a handler. Trees live in a
 * concurrent dictionary and are created on first use through GetOrAdd.
 */
using Prisarix.Common.Guard;
using System;
using System.Collections.Concurrent;
#pragma warning disable CA2225

namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class ConcurrentInstanceIdSet<TId>
        where TId:struct
    {
        private readonly Func<TId,RepositoryObjectId> _currentRepositoryObjectIdProvider;
        private readonly Func<TId,InstanceContextId> _contextProvider;

        private readonly ConcurrentDictionary<RepositoryObjectId,ConcurrentStructContextTree<TId>> _trees=new ConcurrentDictionary<RepositoryObjectId, ConcurrentStructContextTree<TId>>();
        public ConcurrentInstanceIdSet(Func<TId,RepositoryObjectId> currentRepositoryObjectIdProvider,Func<TId,InstanceContextId> contextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(currentRepositoryObjectIdProvider);
            Guard.ThrowIf.Argument.IsNull(contextProvider);
            _currentRepositoryObjectIdProvider=currentRepositoryObjectIdProvider;
            _contextProvider=contextProvider;
        }

        public void AddId(TId id)
        {
            var roId=_currentRepositoryObjectIdProvider(id);
            var contextId=_contextProvider(id);
            var tree=_trees.GetOrAdd(roId,_=>new ConcurrentStructContextTree<TId>());
            tree.UpdateContextDataWithPossibleCreating(contextId,(context,_)=>context,id);
        }

        public void RemoveId(TId id)
        {
            var roId=_currentRepositoryObjectIdProvider(id);
            if(!_trees.TryGetValue(roId,out var tree))
            {
                return;
            }
            var contextId=_contextProvider(id);
            tree.UpdateContextDataWithPossibleRemoving(contextId,_=>default(TId?));
        }

        public void IterateSubContexts<TAdditionalData>(TId id,TAdditionalData additionalData,Action<TId,TAdditionalData> handler)
        {
            Guard.ThrowIf.Argument.IsNull(handler);
            var roId=_currentRepositoryObjectIdProvider(id);
            var contextId=_contextProvider(id);
            // Unlike RemoveId, this creates an empty tree for a repository object id not seen
            // before.
            var tree=_trees.GetOrAdd(roId,_=>new ConcurrentStructContextTree<TId>());
            tree.TraverseSubtreeWithData(contextId,(ctx,depth,data)=>
            {
                // Depth is compared with the starting context's path length, so the handler runs
                // only for entries at that depth or deeper; for a starting path of length 2,
                // depths 0 and 1 are skipped.
                if(depth >= ctx.Item4(ctx.Item1).RootPathId.Length)
                {
                    ctx.Item2(data,ctx.Item3);
                }
            },(id,handler,additionalData,_contextProvider));
        }
    }
}
