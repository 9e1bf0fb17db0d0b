/*
 * Concrete leader graphic data holding a leader facade, its grip entries and an optional bound
 * instance entry. It exposes those entries as nested cache entries.
 */
using System.Collections.Generic;

using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class LeaderGraphicData<TLeader> : ILeaderGraphicData<TLeader>
        where TLeader : class, ILeaderBase
    {
        public LeaderGraphicData(
            IDataCacheEntry<IBoundProductInstanceData> boundInstanceTransformationEntry,
            TLeader facade,
            IReadOnlyList<IDataCacheEntry<GripGroup>> grips)
        {
            // Facade and grips are required; the bound instance entry may be null, and the
            // interface's default transformation then falls back to identity.
            Guard.ThrowIf.Argument.IsNull(grips);
            Guard.ThrowIf.Argument.IsNull(facade);

            BoundInstanceData = boundInstanceTransformationEntry;
            Grips = grips;
            Facade = facade;
        }

        public TLeader Facade { get; }

        public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

        public IDataCacheEntry<IBoundProductInstanceData> BoundInstanceData { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // A missing bound entry is left out rather than yielded as null. When it is
                // present, it comes first, followed by the grips in list order.
                if (BoundInstanceData == null)
                {
                    return Grips;
                }

                return Grips.Cast<IDataCacheEntry<object>>().Prepend(BoundInstanceData);
            }
        }

        #endregion
    }
}
