/*
 * Produces sum substrings for a mask. Create passes the summation kind straight through, while
 * CreateWithError discards its argument and returns the not-available substring, whose kind is the
 * enum default.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class SumMaskSubstringCreator :
        IMaskSubstringCreator<SummationKind, SumMaskSubstring>
    {
        public SumMaskSubstring Create(SummationKind summationKind, CountersNames counterNames)
        {
            return SumMaskSubstring.Create(summationKind);
        }

        public SumMaskSubstring CreateWithError(SummationKind arg)
        {
            return SumMaskSubstring.CreateWithError();
        }
    }
}
