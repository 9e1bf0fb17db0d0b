/*
 * Collects documentation register entries into four separate sorted lists: main-set sheets,
 * main-set documents, reference documents and attached documents. Each list is keyed by a
 * DocumentationSetOrderKey. Entries may be added in any order. Build turns each list into a
 * ConstantList of its entries in key order and drops the keys.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class DocumentationRegisterContentBuilder
{
    private readonly SortedList<DocumentationSetOrderKey, SheetRegisterEntry> _mainSetSheets =
        new SortedList<DocumentationSetOrderKey, SheetRegisterEntry>();

    private readonly SortedList<DocumentationSetOrderKey, DocumentRegisterEntry> _mainSetDocuments =
        new SortedList<DocumentationSetOrderKey, DocumentRegisterEntry>();

    private readonly SortedList<DocumentationSetOrderKey, DocumentRegisterEntry> _referenceDocuments =
        new SortedList<DocumentationSetOrderKey, DocumentRegisterEntry>();

    private readonly SortedList<DocumentationSetOrderKey, DocumentRegisterEntry> _attachedDocuments =
        new SortedList<DocumentationSetOrderKey, DocumentRegisterEntry>();

    /// <summary>
    /// SortedList.Add throws if this order key is already in the main-set sheets; a key must be
    /// unique within one list but may be reused across the four lists.
    /// </summary>
    public void AddMainSetSheet(DocumentationSetOrderKey orderKey, SheetRegisterEntry entry) =>
        _mainSetSheets.Add(orderKey, entry);

    public void AddMainSetDocument(DocumentationSetOrderKey orderKey, DocumentRegisterEntry entry) =>
        _mainSetDocuments.Add(orderKey, entry);

    public void AddReferenceDocument(DocumentationSetOrderKey orderKey, DocumentRegisterEntry entry) =>
        _referenceDocuments.Add(orderKey, entry);

    public void AddAttachedDocument(DocumentationSetOrderKey orderKey, DocumentRegisterEntry entry) =>
        _attachedDocuments.Add(orderKey, entry);

    public DocumentationRegisterContent Build() =>
        new DocumentationRegisterContent(
            ToConstantList(_mainSetSheets),
            ToConstantList(_mainSetDocuments),
            ToConstantList(_referenceDocuments),
            ToConstantList(_attachedDocuments));

    /// <summary>
    /// SortedList.Values yields entries in ascending key order, so the constant list follows the
    /// order keys; for example, entries added with keys 3 then 1 come out as 1, 3.
    /// </summary>
    private static ConstantList<TEntry> ToConstantList<TEntry>(
        SortedList<DocumentationSetOrderKey, TEntry> entries) =>
        ConstantList.CreateBuilder(entries.Values).MoveToConstant();
}
