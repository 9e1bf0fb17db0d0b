/*
 * Creates new-line substrings for index-keyed property-filter expressions. The None argument
 * carries no data, so each call returns a fresh substring, and there is no separate error form.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IndexedNewLinePropertyFilterExpressionSubstringCreator
    : IExpressionSubstringCreator<None, IndexedNewLinePropertyFilterExpressionSubstring>
{
    public IndexedNewLinePropertyFilterExpressionSubstring Create(None text) =>
        new IndexedNewLinePropertyFilterExpressionSubstring();

    /// <summary>
    /// Identical to Create; a new-line substring always reports HasError as false, so no error
    /// marking is possible.
    /// </summary>
    public IndexedNewLinePropertyFilterExpressionSubstring CreateWithError(None condition)
        => new IndexedNewLinePropertyFilterExpressionSubstring();
}
