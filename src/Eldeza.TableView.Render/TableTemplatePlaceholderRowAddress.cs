namespace Eldeza.TableView.Render
{
	/// <summary>
	/// Represents the address of a placeholder row within a table, specified by its section index and row index.
	/// </summary>
	/// <param name="SectionIndex">The index of the section containing the placeholder row.</param>
	/// <param name="RowIndex">The index of the placeholder row within the section.</param>
	public readonly record struct TableTemplatePlaceholderRowAddress(int SectionIndex, int RowIndex);
}
