/*
 * Turns a nested family field id into a NestedPropertyMaskSubstring by asking the injected
 * property info provider for its name. A found name becomes the substring text in angle brackets,
 * and an id the provider cannot name yields the error substring instead. The counter names passed
 * to Create are not read, since this creator resolves names only through the provider.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class NestedFamilyPropertyMaskSubstringCreator :
        IMaskSubstringCreator<NestedFamilyFieldIdInHierarchy, NestedPropertyMaskSubstring>
    {
        private readonly IConcurrentClientPropertyInfoProvider _propertyInfoProvider;

        public NestedFamilyPropertyMaskSubstringCreator(IConcurrentClientPropertyInfoProvider propertyInfoProvider)
        {
            Guard.ThrowIf.Argument.IsNull(propertyInfoProvider, nameof(propertyInfoProvider));

            _propertyInfoProvider = propertyInfoProvider;
        }

        public NestedPropertyMaskSubstring Create(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy, CountersNames counterNames)
        {
            Guard.ThrowIf.Argument.IsNull(nestedFamilyFieldIdInHierarchy, nameof(nestedFamilyFieldIdInHierarchy));

            if (_propertyInfoProvider.TryProvideName(nestedFamilyFieldIdInHierarchy, out var name))
            {
                // With a provider name of Width the text becomes "<Width>", the same bracket style
                // that the not-found label uses.
                return NestedPropertyMaskSubstring.Create($"<{name}>", nestedFamilyFieldIdInHierarchy);
            }

            return NestedPropertyMaskSubstring.CreateWithError(nestedFamilyFieldIdInHierarchy);
        }

        public NestedPropertyMaskSubstring CreateWithError(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(nestedFamilyFieldIdInHierarchy, nameof(nestedFamilyFieldIdInHierarchy));

            // Skips the provider entirely and returns the not-found substring for this id.
            return NestedPropertyMaskSubstring.CreateWithError(nestedFamilyFieldIdInHierarchy);
        }
    }
}
