/*
 * Copies an existing product inside the project repository. TryHandle opens one write transaction,
 * looks up the source product by the command's ModelId through that transaction's read access, and
 * passes it to the cloner together with the transaction's cloning access and default cloning
 * parameters. The output carries no data.
 */
using Eldeza.Cloning.Data;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Product;

[global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class ConcurrentCopyProductCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, CopyProductCommand>
{
    private readonly IConcurrentRepository _repository;

    private readonly ICloner _cloner;

    public ConcurrentCopyProductCommandHandler(IConcurrentRepository repository, ICloner cloner)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(cloner);
        _repository = repository;
        _cloner = cloner;
    }

    public bool TryHandle(CopyProductCommand input, out EmptyOutput output)
    {
        // Precondition checks
        Guard.ThrowIf.Argument.IsNull(input);
        // The output is set before the transaction because it never depends on the transaction's
        // result; only the returned bool reports the outcome.
        output = default;
        return _repository.TryExecuteTransaction((RepositoryWriteAccess writeAccess) =>
        {
            // When the source product is missing, the lambda returns without cloning. The
            // handler's result is still whatever TryExecuteTransaction returns, not whether a
            // product was found.
            if (!writeAccess.ReadAccess.TryGetProduct(input.ModelId, out var originalProduct))
            {
                return;
            }

            _cloner.CloneModel(writeAccess.GetCloningRepositoryAccess(), originalProduct, new CloningParameters());
        }, TransactionDescription.AddingProductCopy);
    }
}
