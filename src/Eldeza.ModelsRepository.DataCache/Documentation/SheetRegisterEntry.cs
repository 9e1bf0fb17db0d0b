/*
 * Holds one sheet register line as a number, a title and a note.
 */
namespace Eldeza.ModelsRepository.DataCache.Documentation;

public readonly record struct SheetRegisterEntry(string Number, string Title, string Note) {
}
