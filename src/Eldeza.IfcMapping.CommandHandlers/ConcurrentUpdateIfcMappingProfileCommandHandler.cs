/*
 * Applies an edited IFC mapping profile to its product inside one repository transaction labelled
 * for the update. The transaction body does nothing when the product cannot be found or lacks an
 * IFC mapping profile family. Otherwise an updater writes the new profile into the product.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.IfcMapping.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentUpdateIfcMappingProfileCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateIfcMappingProfileCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentUpdateIfcMappingProfileCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
    }

    public bool TryHandle(UpdateIfcMappingProfileCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        _repository.TryExecuteTransaction(access =>
        {
            // A missing product or a product without the profile family just ends the transaction
            // body. The method below still returns true with an empty output.
            if (!access.TryGetProduct(input.IfcMappingProfileId, out var product))
                return;
            if (!product.TryGetPredefinedFamily<IIfcMappingProfileFacade>(out _))
                return;
            // The updater is disposed at the end of the lambda, so its disposal also runs inside
            // the transaction.
            using var updater = new IfcMappingProfileUpdater(product); 
            updater.Update(input.IfcMappingProfile);
        }, TransactionDescription.UpdateIfcMappingProfile);
        output = new EmptyOutput();
        return true;
    }
}
