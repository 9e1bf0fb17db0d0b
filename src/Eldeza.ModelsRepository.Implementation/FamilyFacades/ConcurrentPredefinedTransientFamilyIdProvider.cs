/*
 * Hands out repository object ids for predefined families that live in the transient configuration
 * model. It also tells whether a family id belongs to that model.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using NonBlocking;


namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(
    typeof (Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentPredefinedTransientFamilyIdProvider : IConcurrentPredefinedTransientFamilyIdProvider,
    IConcurrentTransientFamilyIdentificationService
{
    public RepositoryObjectId GetObjectId(IPredefinedFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

        // The first id stored for a facade Guid is reused by every later call with the same id.
        // Each id combines the configuration model id with a model object id built from that Guid.
        return _objectIdsByFacadeId.GetOrAdd((Guid) familyDescription.FacadeId,
            facadeId =>
                new RepositoryObjectId(ConfigurationModelId, new ModelObjectId(facadeId), null));
    }

    public bool IsTransientFamily(FamilyId familyId)
    {
        // Every id produced by GetObjectId carries ConfigurationModelId, so this check reports
        // each of them as transient.
        return familyId.ModelId.Equals(ConfigurationModelId);
    }

    private static readonly ModelId ConfigurationModelId = TransientFamiliesConfigurationIdProvider.Id.ModelId;

    private readonly ConcurrentDictionary<Guid, RepositoryObjectId> _objectIdsByFacadeId = new ();
}
