/*
 * Groups four collections of ordered register entries. Main set sheets hold sheet entries, while
 * main set documents, reference documents and attached documents hold document entries.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal readonly record struct DocumentationRegisterSources(
    IReadOnlyCollection<OrderedRegisterEntry<SheetRegisterEntry>> MainSetSheets,
    IReadOnlyCollection<OrderedRegisterEntry<DocumentRegisterEntry>> MainSetDocuments,
    IReadOnlyCollection<OrderedRegisterEntry<DocumentRegisterEntry>> ReferenceDocuments,
    IReadOnlyCollection<OrderedRegisterEntry<DocumentRegisterEntry>> AttachedDocuments);
