using Eldeza.TableView.Render;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// Provides helper methods for table render structures.
/// </summary>
internal static class TableRenderStructureExtensions
{
    /// <summary>
    /// Calculates the total width of the visible columns.
    /// </summary>
    /// <param name="structure">The render structure.</param>
    /// <returns>The total width of the visible columns.</returns>
    extension(TableRenderStructure structure)
    {
        public Distance VisibleWidth()
        {
            Guard.ThrowIf.Argument.IsNull(structure);

            // An empty column list, or one whose columns are all hidden, gives zero width.
            Distance result = Distance.Zero;

            foreach (TableRenderColumn column in structure.Columns)
            {
                // Hidden columns are left out of the sum, so the result can be smaller than the
                // sum of all column widths.
                if (!column.Hidden)
                {
                    result += column.Width;
                }
            }

            return result;
        }
    }
}
