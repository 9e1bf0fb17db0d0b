using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TableView.Render
{
	/// <summary>
	/// Represents a row in the rendered section of a table, which can either originate from an imported template or be generated.
	/// </summary>
	/// <param name="Height">The height of the row.</param>
	/// <param name="Cells">The cells that define the style of the table's cells and the text within.</param>
	public sealed record TableRenderRow
	{
		/// <summary>
		/// Takes the values as given with no checks, so a null Cells list is stored as is; this is
		/// unlike a positional record, where the parameters would also become properties.
		/// </summary>
		public TableRenderRow(Distance Height, ConstantList<TableRenderCell> Cells)
		{
			this.Height = Height;
			this.Cells = Cells;
        }
		#region Auto-generated codes


		public Distance Height { get; init; }
		public ConstantList<TableRenderCell> Cells { get; init; }

		/// <summary>
		/// Keeps positional deconstruction working as if this were a positional record, in the same
		/// order as the constructor.
		/// </summary>
		public void Deconstruct(out Distance Height, out ConstantList<TableRenderCell> Cells)
		{
			Height = this.Height;
			Cells = this.Cells;
		}
		#endregion
	}
}
