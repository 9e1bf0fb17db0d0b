/*
 * Builds the substring for the counter at a given position of a mask. The index selects one of the
 * mask's counter identifiers, and the injected creator turns that identifier plus the counter
 * names into a substring. Positions past the end give false.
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
    internal sealed class CounterMaskSubstringExtractor : IMaskSubstringExtractor
    {
        private readonly IMaskSubstringCreator<InstanceId, CounterMaskSubstring> _substringCreator;

        public CounterMaskSubstringExtractor(IMaskSubstringCreator<InstanceId, CounterMaskSubstring> substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _substringCreator = substringCreator;
        }

        /// <summary>
        /// 'c' identifies this extractor, and each of the five extractors shown uses a different
        /// character.
        /// </summary>
        public char Prefix => 'c';

        public bool TryCreateMaskSubstring(
            MaskWithDependencies mask,
            int index,
            CountersNames countersNames,
            [MaybeNullWhen(false)] out IMaskSubstring maskSubstring)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            // With three counter identifiers, index 2 reads the third one and returns true. Index
            // 3 returns false with a null substring.
            if (index < mask.CounterIdentifiers.Count)
            {
                var counterIdentifier = mask.CounterIdentifiers[index];
                maskSubstring = _substringCreator.Create(counterIdentifier, countersNames);
                return true;
            }

            maskSubstring = default;
            return false;
        }
    }
}
