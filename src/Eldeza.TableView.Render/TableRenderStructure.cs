using System;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render
{
	/// <summary>
	/// Represents the structure of the rendered content of a table, whether the structure originates from an imported template or a generated one.
	/// </summary>
	/// <param name="RowsBottomToTop">A Boolean value that indicates whether the table's rows are ordered from down to up; <b>true</b> if the rows are ordered from bottom to top, and <b>false</b> if the rows are ordered from up to down.</param>
	/// <param name="PageMode">The table's page's mode; It can be designed to be rotated (i.e., portrait vs. landscape) and change its size to fit content within a page size limit, or it can grow to the right or left.</param>
	/// <param name="PageMaxRows">The maximum number of rows that can be rendered in a single page.</param>
	/// <param name="PageMaxHeight">The maximum height that can be rendered in a single page.</param>
	/// <param name="DecimalSeparators">The decimal separators' string.</param>
	/// <param name="DefaultCellStyle">The default table cell style.</param>
	/// <param name="Columns">The table's columns.</param>
	/// <param name="Sections">The table's sections.</param>
	/// <param name="TextStyles">The text styles applied to the table content.</param>
	public sealed record TableRenderStructure
	{
		/// <summary>
		/// No argument is checked, so a zero or negative PageMaxRows, a null DecimalSeparators
		/// string and empty lists all reach consumers unchanged.
		/// </summary>
		public TableRenderStructure(bool RowsBottomToTop, TablePageMode PageMode, int PageMaxRows, Distance PageMaxHeight, string DecimalSeparators, TableCellStyle DefaultCellStyle, ConstantList<TableRenderColumn> Columns, ConstantList<TableRenderSection> Sections, ConstantList<TableTemplateTextStyle> TextStyles)
		{
			this.RowsBottomToTop = RowsBottomToTop;
			this.PageMode = PageMode;
			// PageMaxRows and PageMaxHeight are separate limits, one a row count and the other a
			// Distance.
			this.PageMaxRows = PageMaxRows;
			this.PageMaxHeight = PageMaxHeight;
			this.DecimalSeparators = DecimalSeparators;
			this.DefaultCellStyle = DefaultCellStyle;
			this.Columns = Columns;
			this.Sections = Sections;
			this.TextStyles = TextStyles;
        }
		#region Auto-generated codes


		/// <summary>
		/// When true, the rows are read as ordered from bottom to top rather than top to bottom.
		/// </summary>
		public bool RowsBottomToTop { get; init; }
		public TablePageMode PageMode { get; init; }
		public int PageMaxRows { get; init; }
		public Distance PageMaxHeight { get; init; }
		/// <summary>
		/// This is a single string that may carry more than one separator character, not a single
		/// char.
		/// </summary>
		public string DecimalSeparators { get; init; }
		public TableCellStyle DefaultCellStyle { get; init; }
		public ConstantList<TableRenderColumn> Columns { get; init; }
		public ConstantList<TableRenderSection> Sections { get; init; }
		public ConstantList<TableTemplateTextStyle> TextStyles { get; init; }

		/// <summary>
		/// The out parameters follow the constructor's nine-value order exactly; reordering either
		/// one silently swaps values of the same type, such as the three ConstantList arguments.
		/// </summary>
		public void Deconstruct(out bool RowsBottomToTop, out TablePageMode PageMode, out int PageMaxRows, out Distance PageMaxHeight, out string DecimalSeparators, out TableCellStyle DefaultCellStyle, out ConstantList<TableRenderColumn> Columns, out ConstantList<TableRenderSection> Sections, out ConstantList<TableTemplateTextStyle> TextStyles)
		{
			RowsBottomToTop = this.RowsBottomToTop;
			PageMode = this.PageMode;
			PageMaxRows = this.PageMaxRows;
			PageMaxHeight = this.PageMaxHeight;
			DecimalSeparators = this.DecimalSeparators;
			DefaultCellStyle = this.DefaultCellStyle;
			Columns = this.Columns;
			Sections = this.Sections;
			TextStyles = this.TextStyles;
		}
		#endregion
    }
}
