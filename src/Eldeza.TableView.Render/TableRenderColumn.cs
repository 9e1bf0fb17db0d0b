using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TableView.Render
{
	/// <summary>
	/// Represents a single column in a table, whether it originates from an imported template or a generated one.
	/// </summary>
	/// <param name="Width">The column width.</param>
	/// <param name="Hidden">A Boolean value that indicates whether the column is hidden; <b>true</b> if the column is hidden, and <b>false</b> otherwise.</param>
	public readonly record struct TableRenderColumn(Distance Width, bool Hidden);
}
