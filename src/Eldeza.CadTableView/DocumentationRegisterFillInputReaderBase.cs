/*
 * Turns a pair of cached documentation-register entries, content and templates, into a fill-input
 * result. It checks in order that both entries exist, that both hold data, and that a subclass can
 * build an input from them, and each failed check maps to its own unavailable status.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;

namespace Eldeza.CadTableView;

internal abstract class DocumentationRegisterFillInputReaderBase<TTemplates> : IDocumentationRegisterFillInputReader, IDocumentationRegisterFillInputReader<TTemplates>
    where TTemplates : class
{
    public Type TemplatesType
    {
        get { return typeof(TTemplates); }
    }

    public DocumentationRegisterFillInputResult Read(DocumentationRegisterFillEntries<TTemplates> source)
    {
        Guard.ThrowIf.Argument.IsNull(source);
        if (source.Content is not { } contentEntry || source.Templates is not { } templatesEntry)
        {
            return DocumentationRegisterFillInputResult.Unavailable(DocumentationRegisterFillInputStatus.NotInSet);
        }

        if (!contentEntry.TryGetData(out var content) || !templatesEntry.TryGetData(out var templates))
        {
            return DocumentationRegisterFillInputResult.Unavailable(DocumentationRegisterFillInputStatus.NotReady);
        }

        if (!TryCreateInput(content, templates, out var input))
        {
            return DocumentationRegisterFillInputResult.Unavailable(DocumentationRegisterFillInputStatus.TemplateNotFound);
        }

        return DocumentationRegisterFillInputResult.Available(input);
    }

    /// <summary>
    /// Each template type implements this. Returning false makes Read report TemplateNotFound. When
    /// it returns true the input must be non-null, because Available guards against null.
    /// </summary>
    protected abstract bool TryCreateInput(DocumentationRegisterContent content, TTemplates templates, [MaybeNullWhen(false)] out DocumentationRegisterFillInput input);
}
