using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render
{
	/// <summary>
	/// Represents a section rendered from a template table, whether the section originates from an imported template or a generated one.
	/// </summary>
	/// <param name="Kind">The type of section.</param>
	/// <param name="Rows">The rows within the section.</param>
	/// <param name="MergedRegions">The merged regions.</param>
	public sealed record TableRenderSection
	{
		/// <summary>
		/// Stores the arguments without validation, so null lists and regions that fall outside
		/// Rows are accepted here.
		/// </summary>
		public TableRenderSection(TableSectionKind Kind, ConstantList<TableRenderRow> Rows, ConstantList<TableRenderMergedRegion> MergedRegions)
		{
			this.Kind = Kind;
			this.Rows = Rows;
			this.MergedRegions = MergedRegions;
        }
		#region Auto-generated codes


		public TableSectionKind Kind { get; init; }
		public ConstantList<TableRenderRow> Rows { get; init; }
		/// <summary>
		/// Entries are read as Left, Top, Right, Bottom in that order, which mirrors the order of
		/// the record struct's constructor.
		/// </summary>
		public ConstantList<TableRenderMergedRegion> MergedRegions { get; init; }

		/// <summary>
		/// The out order must stay Kind, Rows, MergedRegions, so that tuple-style deconstruction at
		/// call sites still lines up with the constructor.
		/// </summary>
		public void Deconstruct(out TableSectionKind Kind, out ConstantList<TableRenderRow> Rows, out ConstantList<TableRenderMergedRegion> MergedRegions)
		{
			Kind = this.Kind;
			Rows = this.Rows;
			MergedRegions = this.MergedRegions;
		}
		#endregion
	}
}
