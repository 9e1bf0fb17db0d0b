/*
 * Groups the graphic symbol data and the leader data that a view template produces. It can report
 * whether both groups are empty, and it exposes all of their cache entries as one sequence.
 */
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class DrawingDataByDwgViewTemplate : IDataWithInnerEntries
    {
        public DrawingDataByDwgViewTemplate(
            TemplatedFamiliesDrawableDataByInstances<IGraphicSymbolData> graphicSymbolsData,
            TemplatedFamiliesDrawableDataByInstances<ILeaderGraphicData> leaders)
        {
            // Both arguments are structs, so null is impossible; IsValid rejects default,
            // uninitialised values.
            Guard.ThrowIf.Argument.IsStructNotInitialized(graphicSymbolsData.IsValid);
            Guard.ThrowIf.Argument.IsStructNotInitialized(leaders.IsValid);

            GraphicSymbolsData = graphicSymbolsData;
            Leaders = leaders;
        }

        /// <summary>
        /// True only when both groups are empty; one non-empty group makes the whole object
        /// non-empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return GraphicSymbolsData.IsEmpty && Leaders.IsEmpty;
            }
        }

        public TemplatedFamiliesDrawableDataByInstances<IGraphicSymbolData> GraphicSymbolsData { get; }

        public TemplatedFamiliesDrawableDataByInstances<ILeaderGraphicData> Leaders { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // The Cast widens the symbol entries to the object-typed sequence. Concat then
                // takes the leader entries through the entry type's covariance, with all symbol
                // entries coming before all leader entries.
                return GraphicSymbolsData.AllDataCacheEntries.Cast<IDataCacheEntry<object>>()
                    .Concat(Leaders.AllDataCacheEntries);
            }
        }

        #endregion
    }
}
