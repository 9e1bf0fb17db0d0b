/*
 * Creates the substring for the nested family property at a given position of a mask. The index
 * picks an entry of the mask's nested family property identifiers, and the creator combines it
 * with the counter names into a nested property substring. An index at or beyond the list's count
 * yields false.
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
    internal sealed class NestedFamilyPropertyMaskSubstringExtractor : IMaskSubstringExtractor
    {
        /// <summary>
        /// Turns one nested family field identifier into its substring. It is the only dependency.
        /// </summary>
        private readonly IMaskSubstringCreator<NestedFamilyFieldIdInHierarchy, NestedPropertyMaskSubstring>
            _substringCreator;

        public NestedFamilyPropertyMaskSubstringExtractor(
            IMaskSubstringCreator<NestedFamilyFieldIdInHierarchy, NestedPropertyMaskSubstring> substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _substringCreator = substringCreator;
        }

        /// <summary>
        /// 'n' selects this extractor; no other extractor shown uses this character.
        /// </summary>
        public char Prefix => 'n';

        public bool TryCreateMaskSubstring(
            MaskWithDependencies mask,
            int index,
            CountersNames countersNames,
            [MaybeNullWhen(false)] out IMaskSubstring maskSubstring)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            // With two identifiers, index 0 or 1 succeeds. Index 2 sets the out value to null and
            // returns false, and the creator is not called.
            if (index < mask.NestedFamilyPropertyIdentifiers.Count)
            {
                var nestedFamilyPropertyIdentifier = mask.NestedFamilyPropertyIdentifiers[index];
                maskSubstring = _substringCreator.Create(nestedFamilyPropertyIdentifier, countersNames);
                return true;
            }

            maskSubstring = default;
            return false;
        }
    }
}
