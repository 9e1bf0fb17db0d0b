namespace Eldeza.CadTableView;

/// <summary>
/// A documentation register fill input reader, known by the type of the templates it reads; the
/// register block preparer factory keys its readers by that type.
/// </summary>
internal interface IDocumentationRegisterFillInputReader
{
    /// <summary>
    /// The type of the templates the reader reads.
    /// </summary>
    Type TemplatesType { get; }
}
