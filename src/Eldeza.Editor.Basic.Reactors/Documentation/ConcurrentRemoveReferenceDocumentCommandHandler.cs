/*
 * Removes a reference document view from its product while handling a
 * RemoveReferenceDocumentCommand, all inside one repository transaction. The product is found
 * first through the model id held in the command's view id. The view is then looked up under that
 * product and removed from it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Provides a concurrent handler <see cref="IConcurrentRepositoryCommandHandler{TOutput, TInput}"/> implementation that removes a <see cref="IReferenceDocumentView" />
/// instance.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemoveReferenceDocumentCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveReferenceDocumentCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRemoveReferenceDocumentCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);

        _repository = repository;
    }

    public bool TryHandle(RemoveReferenceDocumentCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // EmptyOutput carries no data, so default is the only result this handler produces.
        output = default;

        // The returned bool comes from TryExecuteTransaction. When the product or view is missing,
        // the lambda returns early without changes, and it has no way to report that nothing was
        // removed.
        return _repository.TryExecuteTransaction(repositoryQueries =>
        {
            // The owning product is resolved from the ModelId inside the view id, so a view id
            // that points to an unknown model ends the transaction body with no change.
            if (!repositoryQueries.TryGetProduct(input.ViewId.DataObjectId.ModelId, out var product))
            {
                return;
            }

            if (!repositoryQueries.TryGetProductView(input.ViewId, out IReferenceDocumentView? referenceDocumentView))
            {
                return;
            }

            product.RemoveView(referenceDocumentView);

        }, Eldeza.ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.RemovingReferenceDocument);
    }
}
