/*
 * Removes a DWG view from its product in a single repository transaction labelled RemovingView.
 * The owning product is found through the model id carried inside the view id. When the product or
 * the view cannot be found, the callback returns without changing anything. The handler returns
 * whatever TryExecuteTransaction reports.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemoveDwgViewCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveDwgViewCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRemoveDwgViewCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(
        RemoveDwgViewCommand input,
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

            // The view is looked up as IProductDwgView, and RemoveView is called on the product
            // only if that lookup succeeds.
            if (!repositoryQueries.TryGetProductView(
                input.ViewId,
                out Eldeza.ViewDocuments.IProductDwgView? view))
            {
                return;
            }

            product.RemoveView(view);
        },
        ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription
            .RemovingView);
    }
}
