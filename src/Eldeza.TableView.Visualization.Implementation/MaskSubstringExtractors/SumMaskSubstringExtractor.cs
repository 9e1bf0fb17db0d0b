/*
 * Builds the sum substring for prefix 's' from the single summation kind held by the mask,
 * combined with the counter names by the injected creator.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;

namespace Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class SumMaskSubstringExtractor : IMaskSubstringExtractor
    {
        private readonly IMaskSubstringCreator<SummationKind, SumMaskSubstring> _substringCreator;

        public SumMaskSubstringExtractor(IMaskSubstringCreator<SummationKind, SumMaskSubstring> substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _substringCreator = substringCreator;
        }

        public char Prefix => 's';

        public bool TryCreateMaskSubstring(
            MaskWithDependencies mask,
            int index,
            CountersNames countersNames,
            [MaybeNullWhen(false)] out IMaskSubstring maskSubstring)
        {
            Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

            // The substring is created before the index is checked, so the out value is set even
            // when false is returned. A null mask fails the guard before this line.
            maskSubstring = _substringCreator.Create(mask.SummationKind, countersNames);
            // The mask holds just one summation kind, so only position 0 succeeds: index 0 returns
            // true and index 1 returns false.
            return index == 0;
        }
    }
}
