/*
 * Holds the editable rows of marker-to-field bindings and the value sources that may be assigned
 * to them, both as fixed lists checked at construction.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// Editable marker / data-field bindings together with the assignable value sources.
/// </summary>
public sealed class StampMarkerMapEditorData
{
    public StampMarkerMapEditorData(
        ConstantList<StampMarkerMapEditorRow> rows,
        ConstantList<StampValueSource> assignableSources)
    {
        // Either list that reports IsValid as false makes the constructor throw, so both
        // properties are always usable collections.
        Guard.ThrowIf.Argument.IsStructNotInitialized(rows.IsValid, nameof(rows));
        Guard.ThrowIf.Argument.IsStructNotInitialized(assignableSources.IsValid, nameof(assignableSources));
        Rows = rows;
        AssignableSources = assignableSources;
    }

    public ConstantList<StampMarkerMapEditorRow> Rows { get; }
    public ConstantList<StampValueSource> AssignableSources { get; }
}

/// <summary>
/// One editor row pairs a marker number with the owner and data field it is bound to.
/// </summary>
public readonly record struct StampMarkerMapEditorRow(
    int MarkerNumber,
    StampMarkerOwner Owner,
    DataValueFieldId FieldId);
