/*
 * Pairs a view document with a nested lifetime as one value.
 */
using Eldeza.Container;

namespace Eldeza.CadViewDocuments;

internal readonly record struct DwgViewDocumentWithLifetime(
    IDwgViewDocument Document,
    INestedLifetime Lifetime);
