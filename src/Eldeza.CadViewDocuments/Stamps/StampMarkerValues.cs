/*
 * Produces one text value for every marker cell of a stamp template. Each cell's marker number is
 * looked up in the marker map. The entry's owner then selects which of four text sources supplies
 * the text for the entry's field id. Cells whose marker has no map entry get an empty string, as
 * do entries owned by the frame or by no one.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadViewDocuments.Stamps;

public static class StampMarkerValues
{
    /// <summary>Собирает фактический текст всех маркеров типового стампа.</summary>
    public static StampFieldValues Collect(
        StampMarkerMap markerMap,
        StampSourceTexts sheetTexts,
        StampSourceTexts setTexts,
        StampSourceTexts projectTexts,
        StampSourceTexts stampTexts)
    {
        Guard.ThrowIf.Argument.IsNull(markerMap);
        Guard.ThrowIf.Argument.IsNull(sheetTexts);
        Guard.ThrowIf.Argument.IsNull(setTexts);
        Guard.ThrowIf.Argument.IsNull(projectTexts);
        Guard.ThrowIf.Argument.IsNull(stampTexts);

        // Capacity is the cell count because the loop adds exactly one value per cell.
        ConstantDictionary<StampTemplateCellAddress, string>.Builder values = ConstantDictionary.CreateBuilder<StampTemplateCellAddress, string>(markerMap.MarkerCells.Count);
        foreach (StampTemplateMarkerCell markerCell in markerMap.MarkerCells)
        {
            // A marker number missing from the map still gets an entry, holding an empty string,
            // so no cell is left without a value.
            string text = markerMap.TryGetEntry(markerCell.MarkerNumber, out StampMarkerMapEntry entry)
                ? getText(entry, sheetTexts, setTexts, projectTexts, stampTexts)
                : string.Empty;
            values.Add(markerCell.Address, text);
        }

        return new(values.MoveToConstant());
    }

    /// <summary>
    /// Any owner value outside the listed cases throws ArgumentOutOfRangeException, carrying the
    /// entry's owner.
    /// </summary>
    private static string getText(
        StampMarkerMapEntry entry,
        StampSourceTexts sheetTexts,
        StampSourceTexts setTexts,
        StampSourceTexts projectTexts,
        StampSourceTexts stampTexts) =>
        entry.Owner switch
        {
            StampMarkerOwner.None or StampMarkerOwner.Frame => string.Empty,
            StampMarkerOwner.DocumentationSheet => sheetTexts.GetText(entry.FieldId),
            StampMarkerOwner.DocumentationSet => setTexts.GetText(entry.FieldId),
            StampMarkerOwner.DocumentationProject => projectTexts.GetText(entry.FieldId),
            StampMarkerOwner.Stamp => stampTexts.GetText(entry.FieldId),
            _ => throw new ArgumentOutOfRangeException(nameof(entry), entry.Owner, null)
        };
}
