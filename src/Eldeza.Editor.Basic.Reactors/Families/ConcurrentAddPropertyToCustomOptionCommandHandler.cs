/*
 * Adds a single property description to an existing custom option inside a repository transaction.
 * The option is looked up by its family description id, and the new property's name and type
 * definition id are appended to it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common;

namespace Eldeza.Editor.Basic.Reactors.Families;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddPropertyToCustomOptionCommandHandler
    : IConcurrentRepositoryCommandHandler
        <EmptyOutput, AddPropertyToCustomOptionCommand>
{
    private readonly IConcurrentRepository _concurrentRepository;

    public ConcurrentAddPropertyToCustomOptionCommandHandler(
        IConcurrentRepository concurrentRepository)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        
        _concurrentRepository = concurrentRepository;
    }

    public bool TryHandle(AddPropertyToCustomOptionCommand input,
        out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
  
        output = default;

        _concurrentRepository.TryExecuteTransaction(writeAccess =>
        {
            // An unknown id makes the lambda return without changes, and nothing tells the caller
            // that no option was found.
            if (!writeAccess.TryGetCustomFamilyDescription(input.FamilyDescriptionId,
                    out var descriptor))
            {
                return;
            }

            descriptor.AddPropertyDescription(
                input.NewProperty.Name,
                input.NewProperty.TypeDefinitionId);
        }, TransactionDescription.AddingPropertyToCustomOption);

        // The transaction's result is not read, so the caller gets true whether or not the option
        // existed or the transaction succeeded.
        return true;
    }
}
