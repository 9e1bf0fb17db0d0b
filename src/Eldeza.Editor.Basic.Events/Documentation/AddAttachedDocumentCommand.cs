/*
 * Holds the request to add an attached document to a product, made of a document type code and a
 * title on top of the product id kept by ProductCommand.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class AddAttachedDocumentCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public AddAttachedDocumentCommand(
        ModelId productId,
        string documentTypeCode,
        string title) : base(productId)
    {
        // Both strings must be non-null, but an empty string passes these checks.
        Guard.ThrowIf.Argument.IsNull(documentTypeCode);
        Guard.ThrowIf.Argument.IsNull(title);
        DocumentTypeCode = documentTypeCode;
        Title = title;
    }

    public string DocumentTypeCode { get; }
    public string Title { get; }

    public string Name => Strings.AddAttachedDocumentCommand;
}
