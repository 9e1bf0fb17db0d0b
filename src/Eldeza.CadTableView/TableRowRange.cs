namespace Eldeza.CadTableView;

/// <summary>
/// Identifies a contiguous inclusive row range within a single table section.
/// </summary>
/// <param name="SectionIndex">The zero-based index of the section which the rows belong to.</param>
/// <param name="FirstRowIndex">The zero-based index of the first row of the range.</param>
/// <param name="LastRowIndex">The zero-based index of the last row of the range.</param>
internal readonly record struct TableRowRange(
    int SectionIndex,
    int FirstRowIndex,
    int LastRowIndex);
