/*
 * Routes a family description to the predefined or custom description provider by pattern-matching
 * its runtime type, and returns whatever that provider builds. A description that implements
 * neither interface raises InvalidOperationException naming its concrete type. Both providers are
 * injected and null-checked once, so GetData needs only the description's own null check.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

// Resolve one instance within the merge session
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentFamilyDescriptionDataProvider : IConcurrentFamilyDescriptionDataProvider
{
    private readonly IConcurrentPredefinedFamilyDescriptionDataProvider _predefinedDescriptionDataProvider;
    private readonly IConcurrentCustomFamilyDescriptionDataProvider _customDescriptionDataProvider;

    public ConcurrentFamilyDescriptionDataProvider(
        IConcurrentPredefinedFamilyDescriptionDataProvider predefinedDescriptionDataProvider,
        IConcurrentCustomFamilyDescriptionDataProvider customDescriptionDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(customDescriptionDataProvider);
        Guard.ThrowIf.Argument.IsNull(predefinedDescriptionDataProvider);
        _predefinedDescriptionDataProvider = predefinedDescriptionDataProvider;
        _customDescriptionDataProvider = customDescriptionDataProvider;
    }

    public IFamilyDescriptionData GetData(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        // Arms are tried in order, so a description implementing both IPredefinedFamilyDescription
        // and IReadOnlyCustomFamilyDescription goes to the predefined provider. For example, a
        // custom description reaches the second arm only because it fails the first match.
        return familyDescription switch
        {
            IPredefinedFamilyDescription predefined => _predefinedDescriptionDataProvider.GetData(predefined),
            IReadOnlyCustomFamilyDescription custom => _customDescriptionDataProvider.GetData(custom),
            _ => throw new InvalidOperationException($"Family description of type {familyDescription.GetType()} is neither predefined nor custom")
        };
    }
}
