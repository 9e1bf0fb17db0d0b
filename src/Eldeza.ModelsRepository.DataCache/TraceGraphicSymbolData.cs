/*
 * Carries what a trace graphic symbol needs: grip groups, the bound and nested instance entries, a
 * line type, offset points and a transformation matrix. Everything except the line type is
 * null-checked. Only the nested instance and grips are reported as inner cache entries.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Common.Enums;
using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class TraceGraphicSymbolData : ITraceGraphicSymbolData
    {
        public TraceGraphicSymbolData(
            IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
            IDataCacheEntry<IBoundProductInstanceData> boundInstanceTransformationEntry,
            IDataCacheEntry<IProductInstanceData> nestedInstance,
            LineType lineType,
            IReadOnlyList<Position3D> offsetPoints,
            TransformationMatrix traceGraphicSymbolDataTransformation)
        {
            // lineType is the only argument not checked, and offsetPoints is stored without
            // inspecting its contents.
            ThrowIf.Argument.IsNull(boundInstanceTransformationEntry, nameof(boundInstanceTransformationEntry));
            ThrowIf.Argument.IsNull(nestedInstance, nameof(nestedInstance));
            ThrowIf.Argument.IsNull(grips, nameof(grips));
            ThrowIf.Argument.IsNull(offsetPoints, nameof(offsetPoints));
            ThrowIf.Argument.IsNull(traceGraphicSymbolDataTransformation, nameof(traceGraphicSymbolDataTransformation));

            Grips = grips;
            // The constructor parameter name differs from the property name; the same entry is
            // stored under BoundInstanceData.
            BoundInstanceData = boundInstanceTransformationEntry;
            NestedInstanceData = nestedInstance;
            LineType = lineType;
            OffsetPoints = offsetPoints;
            Transformation = traceGraphicSymbolDataTransformation;
        }

        public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }
        public IDataCacheEntry<IProductInstanceData> NestedInstanceData { get; }

        public IDataCacheEntry<IBoundProductInstanceData> BoundInstanceData { get; }

        public LineType LineType { get; }

        public IReadOnlyList<Position3D> OffsetPoints { get; }
        public TransformationMatrix Transformation { get; }

        /// <summary>
        /// The nested instance comes first, then the grips in list order. With two grips the
        /// sequence is nested, grip 0, grip 1. BoundInstanceData is not among these entries.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries =>
            Grips.Cast<IDataCacheEntry<object>>().Prepend(NestedInstanceData);
    }
}
