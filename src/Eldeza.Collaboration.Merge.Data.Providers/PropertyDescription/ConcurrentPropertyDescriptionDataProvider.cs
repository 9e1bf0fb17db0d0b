/*
 * Chooses a property description provider by the runtime kind of the family description.
 * Predefined families go to the predefined provider, which does not take the read access, and
 * custom families go to the custom provider together with the read access. Any other kind throws
 * InvalidOperationException naming the family description's type.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;

/// <summary>
/// One instance per merge session; a property is described by the provider of its family
/// description's kind, predefined or custom.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentPropertyDescriptionDataProvider : IConcurrentPropertyDescriptionDataProvider
{
    private readonly IConcurrentPredefinedFamilyPropertyDescriptionDataProvider _predefinedDataProvider;
    private readonly IConcurrentCustomFamilyPropertyDescriptionDataProvider _customDataProvider;

    public ConcurrentPropertyDescriptionDataProvider(
        IConcurrentPredefinedFamilyPropertyDescriptionDataProvider predefinedDataProvider,
        IConcurrentCustomFamilyPropertyDescriptionDataProvider customDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedDataProvider);
        Guard.ThrowIf.Argument.IsNull(customDataProvider);

        _predefinedDataProvider = predefinedDataProvider;
        _customDataProvider = customDataProvider;
    }

    /// <summary>
    /// The field id is not checked here, but both receiving providers reject a null field id. The
    /// read access is required even for predefined families.
    /// </summary>
    public IPropertyDescriptionData GetData(IFamilyDescription familyDescription, DataValueFieldId dataFieldId, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The patterns are tried in order, so an object implementing both interfaces would be
        // handled as predefined.
        return familyDescription switch
        {
            IPredefinedFamilyDescription predefined => _predefinedDataProvider.GetData(predefined, dataFieldId),
            IReadOnlyCustomFamilyDescription custom => _customDataProvider.GetData(custom, dataFieldId, readAccess),
            _ => throw new InvalidOperationException($"Family description of type {familyDescription.GetType()} is neither predefined nor custom")
        };
    }
}
