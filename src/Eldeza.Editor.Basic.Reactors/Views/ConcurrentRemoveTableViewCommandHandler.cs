/*
 * Removes a table view from its product in a single repository transaction labelled
 * RemovingTableView. The product is resolved from the model id inside the view id. The callback
 * exits without change when either the product or the view is not found. The handler's result is
 * the boolean returned by TryExecuteTransaction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemoveTableViewCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveTableViewCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRemoveTableViewCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(
        RemoveTableViewCommand input,
        out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        output = default;

        return _repository.TryExecuteTransaction(repositoryQueries =>
        {
            if (!repositoryQueries.TryGetProduct(input.ViewId.DataObjectId.ModelId, out var product))
            {
                return;
            }

            // The view is requested as an ITableView, and the product removes it only when this
            // lookup succeeds.
            if (!repositoryQueries.TryGetProductView(
                input.ViewId,
                out Eldeza.ViewDocuments.ITableView? tableView))
            {
                return;
            }

            product.RemoveView(tableView);
        },
        ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription
            .RemovingTableView);
    }
}
