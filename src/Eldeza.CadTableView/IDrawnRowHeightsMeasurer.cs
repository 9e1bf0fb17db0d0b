using Eldeza.CadViewEntities;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// Measures the heights rows of a table render structure take when drawn.
/// </summary>
internal interface IDrawnRowHeightsMeasurer
{
    /// <summary>
    /// The drawn row heights of each section of the structure.
    /// </summary>
    ConstantList<ConstantList<Distance>> Measure(CadController cadController, CadDatabaseCookie database, IDbBlockTableRecord record, TableRenderStructure structure);
}
