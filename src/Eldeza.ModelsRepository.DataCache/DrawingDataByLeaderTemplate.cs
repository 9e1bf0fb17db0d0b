/*
 * Holds the cache entries for the leaders that a leader template produces and exposes them as
 * nested entries.
 */
using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class DrawingDataByLeaderTemplate : IDataWithInnerEntries
    {
        public DrawingDataByLeaderTemplate(
            ConstantList<IDataCacheEntry<ILeaderGraphicData>> leaders)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(leaders.IsValid);

            Leaders = leaders;
        }

        public ConstantList<IDataCacheEntry<ILeaderGraphicData>> Leaders { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // Returns the list's entries directly; covariance of the entry type lets them be
                // seen as object-typed entries without copying.
                return Leaders.AsEnumerable();
            }
        }

        #endregion
    }
}
