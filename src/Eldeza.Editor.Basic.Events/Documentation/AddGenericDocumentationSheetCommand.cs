/*
 * Holds the request to add a documentation sheet to a product, given only the name of the view to
 * create.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class AddGenericDocumentationSheetCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
{
    public AddGenericDocumentationSheetCommand(
        ModelId productId,
        string viewName) : base(productId)
    {
        // A null view name throws; an empty one is accepted.
        Guard.ThrowIf.Argument.IsNull(viewName);
        ViewName = viewName;
    }

    public string ViewName { get; }

    public string Name => Strings.AddDocumentationSheetCommand;
}
