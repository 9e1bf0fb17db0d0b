/*
 * Turns a documentation register into fill input through a fixed sequence of checks. It confirms
 * that both the content and templates entries exist, that both hold data, and that a derived class
 * can build input from them. Each failed check returns its own status, and derived classes supply
 * only the template-specific construction.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadTableView;

internal abstract class DocumentationRegisterFillInputReaderBase<TData, TTemplates> : IDocumentationRegisterFillInputReader
    where TData : class, IDocumentationRegisterData<IDocumentationRegister, TTemplates>
    where TTemplates : class
{
    public Type DataType
    {
        get { return typeof(TData); }
    }

    public DocumentationRegisterFillInputResult Read(IDocumentationRegisterData register)
    {
        Guard.ThrowIf.Argument.IsNull(register);

        // A register that is not TData makes this cast throw InvalidCastException rather than
        // return a status.
        var typedRegister = (TData)register;
        var contentEntry = ((IDocumentationRegisterData)typedRegister).Content;
        var templatesEntry = typedRegister.Templates;
        if (contentEntry is null || templatesEntry is null)
        {
            return DocumentationRegisterFillInputResult.Unavailable(DocumentationRegisterFillInputStatus.NotInSet);
        }

        // The check short-circuits, so templates are only queried when content has data; a missing
        // value in either gives NotReady.
        if (!contentEntry.TryGetData(out var content)
            || !templatesEntry.TryGetData(out var templates))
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
    /// Returning false is reported to callers as TemplateNotFound; input may be null only when the
    /// method returns false.
    /// </summary>
    protected abstract bool TryCreateInput(
        DocumentationRegisterContent content,
        TTemplates templates,
        [MaybeNullWhen(false)] out DocumentationRegisterFillInput input);
}
