/*
 * Creates a user-defined custom option together with its property descriptions in the concurrent
 * repository, with one handler per project lifetime scope. TryHandle checks the command, then,
 * inside the transaction, creates the option descriptor and adds each property from the command to
 * it in the order the command lists them.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Families;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddCustomOptionCommandHandler
    : IConcurrentRepositoryCommandHandler
        <EmptyOutput, CreateCustomOptionCommand>
{
    private readonly IConcurrentRepository _concurrentRepository;

    public ConcurrentAddCustomOptionCommandHandler(
        IConcurrentRepository concurrentRepository)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        
        _concurrentRepository = concurrentRepository;
    }

    public bool TryHandle(CreateCustomOptionCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
  
        // The out value has to be assigned on every path, including a failed transaction, and the
        // default EmptyOutput carries nothing.
        output = default;

        // The option, created as a user's option, and all its properties are written in one
        // transaction. The return value is the transaction's own success flag, and the output
        // never carries data.
        return _concurrentRepository.TryExecuteTransaction(connection =>
        {
            var descriptor = connection.NewCustomFamilyDescription(input.OptionName,
                CustomOptionType.FromUser);
            // With an empty Properties list the option is still created, just with no property
            // descriptions.
            foreach (var createPropertyCommand in input.Properties)
            {
                descriptor.AddPropertyDescription(createPropertyCommand.Name,
                    createPropertyCommand.TypeDefinitionId);
            }
        }, TransactionDescription.CreatingCustomOption);
    }
}
