/*
 * Wraps a condition string, unchanged and after rejecting null, in an
 * IndexedTextPropertyFilterExpressionSubstring.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TextPropertyFilterExpressionSubstringCreator 
    : IExpressionSubstringCreator<string, IndexedTextPropertyFilterExpressionSubstring>
{
    public IndexedTextPropertyFilterExpressionSubstring Create(string condition)
    {
        Guard.ThrowIf.Argument.IsNull(condition, nameof(condition));

        return new IndexedTextPropertyFilterExpressionSubstring(condition);
    }

    public IndexedTextPropertyFilterExpressionSubstring CreateWithError(string condition)
    {
        // This builds exactly the same substring as Create, because the constructor takes no error
        // argument.
        Guard.ThrowIf.Argument.IsNull(condition, nameof(condition));

        return new IndexedTextPropertyFilterExpressionSubstring(condition);
    }
}
