/*
 * Holds the request to add a main-set sheet to a product with a title. Name reuses the
 * documentation-sheet resource string.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class AddMainSetSheetCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public AddMainSetSheetCommand(
        ModelId productId,
        string title) : base(productId)
    {
        // A null title throws; an empty one passes.
        Guard.ThrowIf.Argument.IsNull(title);
        Title = title;
    }

    public string Title { get; }

    public string Name => Strings.AddDocumentationSheetCommand;
}
