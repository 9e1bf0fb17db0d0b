namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// The rules of the stamps a documentation sheet may hold.
/// </summary>
public static class SheetStampRules
{
    /// <summary>
    /// Whether a sheet of <paramref name="subtype"/> may hold several stamps, and so tables in its stamps cut over
    /// parts: only documents may (a main set document, an attached or a reference document); a sheet (a generic or a
    /// main set sheet) holds one stamp. An unknown subtype allows none.
    /// </summary>
    public static bool AllowsSeveralStamps(DocumentationSubtype? subtype)
        => subtype is DocumentationSubtype.MainSetDocument
            or DocumentationSubtype.AttachedDocument
            or DocumentationSubtype.ReferenceDocument;

    /// <summary>
    /// Whether a stamp of <paramref name="form"/> may carry a table: a title stamp may not.
    /// </summary>
    public static bool CanCarryTable(StampTitleBlockForm form) => form.GetRole() != StampRole.Title;
}
