/*
 * Builds a fixed lookup from stamp marker numbers to their field bindings, together with the
 * marker cells of a single template. Create takes the template roots, the raw marker cells and the
 * raw binding entries and reduces them in two passes. Cells are kept only for the root whose
 * family id is smallest, and for each marker number only one binding is kept. The result cannot be
 * changed after construction, and TryGetEntry answers lookups against the reduced bindings.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Unambiguous runtime marker bindings.
/// </summary>
public sealed class StampMarkerMap {
  private readonly ConstantDictionary<int, StampMarkerMapEntry> _entriesByMarker;

  private StampMarkerMap(
      ConstantList<StampTemplateMarkerCell> markerCells,
      ConstantSet<int> markers,
      ConstantDictionary<int, StampMarkerMapEntry> entriesByMarker) {
    MarkerCells = markerCells;
    Markers = markers;
    _entriesByMarker = entriesByMarker;
  }
  public ConstantList<StampTemplateMarkerCell> MarkerCells { get; }

  public ConstantSet<int> Markers { get; }

  /// <summary>
  /// The binding of the marker number, if it has one.
  /// </summary>
  public bool TryGetEntry(int markerNumber, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out StampMarkerMapEntry entry)
    => _entriesByMarker.TryGetValue(markerNumber, out entry);

  public static StampMarkerMap Create(
      ReadOnlyList<ITableTemplate> templateRoots,
      ReadOnlyList<IStampTemplateMarkerCell> markerCells,
      ReadOnlyList<IStampMarkerMapEntry> entries) {
    Guard.ThrowIf.Argument.IsStructNotInitialized(templateRoots.IsValid, nameof(templateRoots));
    Guard.ThrowIf.Argument.IsStructNotInitialized(markerCells.IsValid, nameof(markerCells));
    Guard.ThrowIf.Argument.IsStructNotInitialized(entries.IsValid, nameof(entries));

    var materializedMarkerCells = ConstantList.CreateBuilder<StampTemplateMarkerCell>(markerCells.Count);
    var markers = ConstantSet.CreateBuilder<int>();
    // With no template roots, no cells are kept, so MarkerCells and Markers both come out empty
    // while bindings are still built.
    if (templateRoots.Count > 0) {
      var templateId = SelectRootWithSmallestFamilyId(templateRoots).FamilyId;
      foreach (var markerCell in markerCells) {
        // Cells from every other template are dropped, so only the chosen root's cells feed
        // MarkerCells and Markers.
        if (markerCell.TemplateId != templateId)
          continue;
        materializedMarkerCells.Add(new StampTemplateMarkerCell(
            new StampTemplateCellAddress(
                markerCell.SectionIndex,
                markerCell.RowIndexWithinSection,
                markerCell.ColumnIndex),
            markerCell.MarkerNumber));
        // Markers is a set, so a marker number that appears in several cells is stored once while
        // MarkerCells keeps every cell.
        markers.Add(markerCell.MarkerNumber);
      }
    }

    var entryBuilder = ConstantDictionary.CreateBuilder<int, StampMarkerMapEntry>(entries.Count);
    foreach (var entry in entries) {
      // Marker numbers of zero or below never get a binding, so TryGetEntry returns false for
      // them.
      if (entry.MarkerNumber <= 0)
        continue;
      // For duplicates the smallest family id wins, and ties keep the earlier entry. Example: for
      // marker 3 with family ids 12, 7, 7 in that order, 12 is stored, 7 replaces it, and the
      // second 7 is skipped.
      if (entryBuilder.TryGetValue(entry.MarkerNumber, out var existingEntry)
          && entry.FamilyId.DataObjectId.Id >= existingEntry.FamilyId.DataObjectId.Id)
        continue;
      entryBuilder[entry.MarkerNumber] = new StampMarkerMapEntry(
          entry.FamilyId,
          entry.Owner,
          entry.FieldId);
    }

    return new StampMarkerMap(
        materializedMarkerCells.MoveToConstant(),
        markers.MoveToConstant(),
        entryBuilder.MoveToConstant());
  }

  /// <summary>
  /// Scans linearly from index 0 and swaps only on a strictly smaller id, so among equal ids the
  /// earliest root is chosen. The caller checks the list is not empty before calling.
  /// </summary>
  private static ITableTemplate SelectRootWithSmallestFamilyId(ReadOnlyList<ITableTemplate> roots) {
    var selected = roots[0];
    for (var i = 1; i < roots.Count; i++) {
      if (roots[i].FamilyId.DataObjectId.Id < selected.FamilyId.DataObjectId.Id)
        selected = roots[i];
    }
    return selected;
  }

}
