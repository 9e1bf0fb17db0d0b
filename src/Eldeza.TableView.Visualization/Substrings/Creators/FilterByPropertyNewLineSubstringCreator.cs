/*
 * Supplies line-break substrings for the property filter expression. The None argument carries no
 * data, so Create and CreateWithError both return a new, identical
 * FilterByPropertyNewLineSubstring with no error state of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.Functional;

namespace Eldeza.TableView.Visualization.Substrings.Creators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class FilterByPropertyNewLineSubstringCreator :
        IExpressionSubstringCreator<None, FilterByPropertyNewLineSubstring>
    {
        public FilterByPropertyNewLineSubstringCreator()
        {
        }

        public FilterByPropertyNewLineSubstring Create(None condition)
        {
            return new FilterByPropertyNewLineSubstring();
        }

        public FilterByPropertyNewLineSubstring CreateWithError(None condition)
        {
            return new FilterByPropertyNewLineSubstring();
        }
    }
}
