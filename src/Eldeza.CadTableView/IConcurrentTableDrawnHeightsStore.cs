using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// Keeps the drawn row heights of measured table units by measurement context.
/// </summary>
internal interface IConcurrentTableDrawnHeightsStore
{
    /// <summary>
    /// The stored heights of those of the units that are held for the context.
    /// </summary>
    ConstantDictionary<TableMeasureUnitKey, ConstantList<Distance>> Find(TableMeasureContextKey context, ConstantList<TableMeasureUnitKey> units);

    /// <summary>
    /// Stores the measured heights of the units for the context.
    /// </summary>
    void Add(TableMeasureContextKey context, IReadOnlyDictionary<TableMeasureUnitKey, ConstantList<Distance>> unitHeights);
}
