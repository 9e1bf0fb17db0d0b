/*
 * Register row holding a document's designation, title and note.
 */
namespace Eldeza.ModelsRepository.DataCache.Documentation;

public readonly record struct DocumentRegisterEntry(
    string? Designation,
    string? Title,
    string? Note);
