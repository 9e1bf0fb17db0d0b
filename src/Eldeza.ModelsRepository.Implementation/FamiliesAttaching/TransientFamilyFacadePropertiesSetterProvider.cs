/*
 * Hands out setters on demand. The pending changes a setter records become visible to whatever
 * later applies the storage that was passed to ProvideSetterForFamily.
 */
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

/// <summary>
/// Gives each pending-changes storage its own delayed setter for TFacade. All setters share one
/// field id provider and one converter of properties stored as another type.
/// </summary>
[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class TransientFamilyFacadePropertiesSetterProvider<TFacade> : ITransientFamilyFacadePropertiesSetterProvider
    where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
{
    private readonly IConcurrentFamilyFacadeFieldIdProvider _familyFacadeFieldIdProvider;
    private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider _serializedAsDifferentTypeProvider;

    public TransientFamilyFacadePropertiesSetterProvider(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider serializedAsDifferentTypeProvider)
    {
        _familyFacadeFieldIdProvider = familyFacadeFieldIdProvider;
        _serializedAsDifferentTypeProvider = serializedAsDifferentTypeProvider;
    }

    /// <summary>
    /// Creates a new setter on each call, even for the same storage. Because the changes live in
    /// the storage, two setters made for one storage write to the same pending changes. The result
    /// is typed as the non-generic interface, so callers need not know TFacade.
    /// </summary>
    public ITransientFamilyFacadePropertiesSetter ProvideSetterForFamily(ITransientFamilyPendingChangesStorage storage)
    {
        return new TransientFamilyFacadeDelayedPropertiesSetter<TFacade>(_familyFacadeFieldIdProvider, storage, _serializedAsDifferentTypeProvider);
    }
}
