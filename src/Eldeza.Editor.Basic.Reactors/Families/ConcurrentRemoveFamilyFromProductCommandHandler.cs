/*
 * Removes a family, identified by its facade id, from a product inside one repository transaction.
 * TryHandle returns only the transaction's success flag. A missing product, or a family that the
 * product does not contain, leaves the repository unchanged, and TryHandle still returns true when
 * the transaction succeeds.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common;

namespace Eldeza.Editor.Basic.Reactors.Families;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRemoveFamilyFromProductCommandHandler
    : IConcurrentRepositoryCommandHandler
        <EmptyOutput, RemoveFamilyFromProductCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentRemoveFamilyFromProductCommandHandler(IConcurrentRepository repository)
    {
        _repository = repository;
        
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    public bool TryHandle(RemoveFamilyFromProductCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        output = default;
        
        return _repository.TryExecuteTransaction(connection =>
        {
            if (!connection.TryGetProduct(input.ProductId, out var product))
            {
                return;
            }

            // The lookup returns a nullable value, which is why Value is read only after the null
            // check.
            var family = product.FirstOrDefaultFamily(input.FacadeId);
            if (family != null)
            {
                // The result of TryRemoveFamily is ignored, so a refused removal is not reported
                // to the caller.
                product.TryRemoveFamily(family.Value);                
            }
        }, TransactionDescription.RemovingFamily);
    }
}
