using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

internal sealed partial class TableDrawnHeightsMemory
{
    public sealed partial class Measurement
    {
        /// <summary>
        /// Saves the measured heights of the missing units to the store and returns the row heights of the sections of the
        /// drawn structure, the stored units' heights with them.
        /// </summary>
        /// <param name="measuredHeights">The drawn heights of the rows of <see cref="StructureToMeasure"/>; empty when it is null.</param>
        /// <returns>The row heights of the sections of the drawn structure, one height per row.</returns>
        public ConstantList<ConstantList<Distance>> Complete(ConstantList<Distance> measuredHeights)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(measuredHeights.IsValid, nameof(measuredHeights));

            var measured = new Dictionary<TableMeasureUnitKey, ConstantList<Distance>>();
            foreach (var (key, offset) in _unitOffsetsInStructureToMeasure)
            {
                // A unit's heights are its rows' heights, from its first row in the measurement structure.
                var unitHeights = ConstantList.CreateBuilder<Distance>(key.Rows.Count);
                for (int row = 0; row < key.Rows.Count; row++)
                {
                    unitHeights.Add(measuredHeights[offset + row]);
                }

                measured.Add(key, unitHeights.MoveToConstant());
            }

            if (measured.Count > 0)
            {
                _store.Add(_context, measured);
            }

            var heights = new Dictionary<TableMeasureUnitKey, ConstantList<Distance>>(measured);
            foreach (var (key, unitHeights) in _knownHeights)
            {
                heights[key] = unitHeights;
            }

            return ToSectionRowHeights(heights);
        }
    }
}
