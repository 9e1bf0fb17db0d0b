/*
 * Holds the request to add a main-set document to a product with a title. Its Name uses the same
 * resource string as the generic and main-set sheet commands.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class AddMainSetDocumentCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public AddMainSetDocumentCommand(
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
