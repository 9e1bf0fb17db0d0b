/*
 * Removes a specification view from its product in a single repository transaction labelled
 * RemovingSpecification. The product is located through the model id held in the view id. A
 * missing product or view makes the callback return early, so nothing is removed. The boolean from
 * TryExecuteTransaction is returned as the handler's result.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemoveSpecificationViewCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveSpecificationViewCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRemoveSpecificationViewCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(
        RemoveSpecificationViewCommand input,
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

            // The lookup asks for an ISpecificationView, and RemoveView is called only if that
            // lookup succeeds.
            if (!repositoryQueries.TryGetProductView(
                input.ViewId,
                out Eldeza.ViewDocuments.ISpecificationView? specificationView))
            {
                return;
            }

            product.RemoveView(specificationView);
        },
        ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription
            .RemovingSpecification);
    }
}
