/*
 * Holds the request to add a reference document to a product, made of a designation and a title on
 * top of the product id kept by ProductCommand.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class AddReferenceDocumentCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public AddReferenceDocumentCommand(
        ModelId productId,
        string designation,
        string title) : base(productId)
    {
        // Both designation and title must be non-null; empty strings pass.
        Guard.ThrowIf.Argument.IsNull(designation);
        Guard.ThrowIf.Argument.IsNull(title);
        Designation = designation;
        Title = title;
    }

    public string Designation { get; }
    public string Title { get; }

    public string Name => Strings.AddReferenceDocumentCommand;
}
