/*
 * Turns a family field id into a PropertyMaskSubstring, resolving its display name through the
 * injected property info provider. Found names are wrapped in angle brackets, and an id the
 * provider cannot name produces the error substring with the not-found label. Create accepts
 * counter names only to match the shared creator interface and does not read them.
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
    internal sealed class PropertyMaskSubstringCreator :
        IMaskSubstringCreator<FamilyFieldIdInHierarchy, PropertyMaskSubstring>
    {
        private readonly IConcurrentClientPropertyInfoProvider _propertyInfoProvider;

        public PropertyMaskSubstringCreator(IConcurrentClientPropertyInfoProvider propertyInfoProvider)
        {
            Guard.ThrowIf.Argument.IsNull(propertyInfoProvider, nameof(propertyInfoProvider));

            _propertyInfoProvider = propertyInfoProvider;
        }

        public PropertyMaskSubstring Create(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, CountersNames counterNames)
        {
            Guard.ThrowIf.Argument.IsNull(familyFieldIdInHierarchy, nameof(familyFieldIdInHierarchy));

            // TryProvideName decides between the two outcomes: true with the name Height gives
            // "<Height>", and false gives the error substring carrying the same id.
            if (_propertyInfoProvider.TryProvideName(familyFieldIdInHierarchy, out var name))
            {
                return PropertyMaskSubstring.Create($"<{name}>", familyFieldIdInHierarchy);
            }

            return PropertyMaskSubstring.CreateWithError(familyFieldIdInHierarchy);
        }

        public PropertyMaskSubstring CreateWithError(FamilyFieldIdInHierarchy familyFieldIdInHierarchy)
        {
            Guard.ThrowIf.Argument.IsNull(familyFieldIdInHierarchy, nameof(familyFieldIdInHierarchy));

            return PropertyMaskSubstring.CreateWithError(familyFieldIdInHierarchy);
        }
    }
}
