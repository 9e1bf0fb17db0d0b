/*
 * Handles prefix 'l' by returning a new-line substring. It reads neither the mask, the index nor
 * the counter names, so it succeeds for every position and does not reject a null mask.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;

namespace Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class NewLineMaskSubstringExtractor : IMaskSubstringExtractor
    {
        public char Prefix => 'l';

        public bool TryCreateMaskSubstring(
            MaskWithDependencies mask,
            int index,
            CountersNames countersNames,
            [MaybeNullWhen(false)] out IMaskSubstring maskSubstring)
        {
            // A new instance is created on each call; nothing is cached.
            maskSubstring = new NewLineMaskSubstring();
            return true;
        }
    }
}
