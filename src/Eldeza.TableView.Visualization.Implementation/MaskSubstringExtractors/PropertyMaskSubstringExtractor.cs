/*
 * Creates the substring for the property at a given position of a mask, for prefix 'p'. The index
 * selects an entry of the mask's property identifiers, and the creator turns that identifier and
 * the counter names into a property substring. An index outside the list gives false and a null
 * substring.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;

namespace Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class PropertyMaskSubstringExtractor : IMaskSubstringExtractor
    {
        private readonly IMaskSubstringCreator<FamilyFieldIdInHierarchy, PropertyMaskSubstring> _substringCreator;

        public PropertyMaskSubstringExtractor(
            IMaskSubstringCreator<FamilyFieldIdInHierarchy, PropertyMaskSubstring> substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _substringCreator = substringCreator;
        }

        /// <summary>
        /// 'p' distinguishes this extractor from the counter, nested, new-line and sum extractors.
        /// </summary>
        public char Prefix => 'p';

        public bool TryCreateMaskSubstring(
            MaskWithDependencies mask,
            int index,
            CountersNames countersNames,
            [MaybeNullWhen(false)] out IMaskSubstring maskSubstring)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            // With one property identifier, index 0 returns true and index 1 returns false,
            // without calling the creator.
            if (index < mask.PropertyIdentifiers.Count)
            {
                var propertyIdentifier = mask.PropertyIdentifiers[index];
                maskSubstring = _substringCreator.Create(propertyIdentifier, countersNames);
                return true;
            }

            maskSubstring = default;
            return false;
        }
    }
}
