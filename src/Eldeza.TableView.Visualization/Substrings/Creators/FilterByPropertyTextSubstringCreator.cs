/*
 * Wraps a literal string in a FilterByPropertyTextSubstring for the property filter expression.
 * Create and CreateWithError behave the same, because plain text has nothing to look up and so no
 * failed case to mark.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class FilterByPropertyTextSubstringCreator :
        IExpressionSubstringCreator<string, FilterByPropertyTextSubstring>
    {
        public FilterByPropertyTextSubstring Create(string arg)
        {
            Guard.ThrowIf.Argument.IsNull(arg, nameof(arg));

            return new FilterByPropertyTextSubstring(arg);
        }

        public FilterByPropertyTextSubstring CreateWithError(string arg)
        {
            Guard.ThrowIf.Argument.IsNull(arg, nameof(arg));

            return new FilterByPropertyTextSubstring(arg);
        }
    }
}
