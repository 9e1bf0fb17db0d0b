/*
 * Supplies line-break substrings for a table-view mask. The None argument and the counter names
 * carry nothing it needs, so Create and CreateWithError both return a new NewLineMaskSubstring,
 * which always writes the same placeholder.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class NewLineMaskSubstringCreator :
        IMaskSubstringCreator<None, NewLineMaskSubstring>
    {
        public NewLineMaskSubstring Create(None arg, CountersNames counterNames)
        {
            return new NewLineMaskSubstring();
        }

        public NewLineMaskSubstring CreateWithError(None arg)
        {
            return new NewLineMaskSubstring();
        }
    }
}
