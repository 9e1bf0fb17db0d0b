/*
 * Collects what is needed to draw an element's graphic symbol. That is the grip entries, the bound
 * instance entry, the nested instance entry, the symbol path, its transformation and the resize
 * settings. The constructor requires all reference arguments, so the nested-entry sequence never
 * contains null from the two single entries. InnerCacheEntries lists those two entries ahead of
 * the grips.
 */
using System.Collections.Generic;

using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class ElementGraphicSymbolData : IElementGraphicSymbolData
    {
        public ElementGraphicSymbolData(
            IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
            IDataCacheEntry<IBoundProductInstanceData> boundInstanceDataEntry,
            IDataCacheEntry<IProductInstanceData> nestedInstanceData,
            string graphicSymbolPath,
            TransformationMatrix graphicSymbolDataTransformation,
            bool resizeToFit,
            GraphicSymbolResizeMode resizeMode)
        {
            // All five reference arguments are guarded against null; unlike LeaderGraphicData, the
            // bound instance entry is mandatory here.
            Guard.ThrowIf.Argument.IsNull(boundInstanceDataEntry);
            Guard.ThrowIf.Argument.IsNull(nestedInstanceData);
            Guard.ThrowIf.Argument.IsNull(grips);
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPath);
            Guard.ThrowIf.Argument.IsNull(graphicSymbolDataTransformation);

            Grips = grips;
            BoundInstanceData = boundInstanceDataEntry;
            NestedInstanceData = nestedInstanceData;
            GraphicSymbolPath = graphicSymbolPath;
            Transformation = graphicSymbolDataTransformation;
            ResizeToFit = resizeToFit;
            ResizeMode = resizeMode;
        }

        public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

        public IDataCacheEntry<IBoundProductInstanceData> BoundInstanceData { get; }

        public IDataCacheEntry<IProductInstanceData> NestedInstanceData { get; }

        public string GraphicSymbolPath { get; }

        public TransformationMatrix Transformation { get; }

        public bool ResizeToFit { get; }

        public GraphicSymbolResizeMode ResizeMode { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // Each Prepend inserts at the front, so the last one runs first in the result: the
                // bound instance entry, then the nested instance entry, then every grip entry in
                // list order.
                return Grips.Cast<IDataCacheEntry<object>>()
                    .Prepend(NestedInstanceData)
                    .Prepend(BoundInstanceData);
            }
        }

        #endregion
    }
}
