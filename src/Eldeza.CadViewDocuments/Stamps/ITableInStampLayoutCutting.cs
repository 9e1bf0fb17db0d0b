using Eldeza.Editor.Basic.Events.Documentation;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// What the stamp sheets call back into while they cut a table's layout.
/// </summary>
internal interface ITableInStampLayoutCutting
{
    /// <summary>
    /// Takes <paramref name="layout"/> as the table's cut layout.
    /// </summary>
    TableInStampCutStatus PutLayout(TableInStampCutLayout layout);

    /// <summary>
    /// Cuts the layout by drawing the table in the measure database.
    /// </summary>
    TableInStampCutStatus CutInMeasureDatabase();
}
