/*
 * Abstract base record for register fill inputs, carrying a DocumentationRegisterContent that must
 * not be null.
 */
namespace Eldeza.ModelsRepository.DataCache.Documentation;

public abstract record DocumentationRegisterFillInput
{
    protected DocumentationRegisterFillInput(DocumentationRegisterContent content)
    {
        Guard.ThrowIf.Argument.IsNull(content);
        Content = content;
    }

    public DocumentationRegisterContent Content { get; }
}
