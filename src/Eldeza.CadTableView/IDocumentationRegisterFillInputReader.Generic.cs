using Eldeza.CadViewDocuments;

namespace Eldeza.CadTableView;

/// <summary>
/// Reads the fill input of a documentation register from its content and templates entries.
/// </summary>
internal interface IDocumentationRegisterFillInputReader<TTemplates>
    where TTemplates : class
{
    /// <summary>
    /// The ready input, or why none is available.
    /// </summary>
    DocumentationRegisterFillInputResult Read(DocumentationRegisterFillEntries<TTemplates> source);
}
