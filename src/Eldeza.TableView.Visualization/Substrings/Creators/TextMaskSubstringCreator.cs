/*
 * Wraps literal mask text in a TextMaskSubstring. Create and CreateWithError are the same because
 * plain text needs no lookup, and the counter names passed to Create are ignored.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class TextMaskSubstringCreator :
        IMaskSubstringCreator<string, TextMaskSubstring>
    {
        public TextMaskSubstring Create(string arg, CountersNames counterNames)
        {
            Guard.ThrowIf.Argument.IsNull(arg, nameof(arg));

            return new TextMaskSubstring(arg);
        }

        public TextMaskSubstring CreateWithError(string arg)
        {
            Guard.ThrowIf.Argument.IsNull(arg, nameof(arg));

            return new TextMaskSubstring(arg);
        }
    }
}
