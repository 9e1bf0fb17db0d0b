/*
 * Defines a text substring for editor property-filter expressions whose builder is keyed by
 * ExpressionConditionId, plus a creator that makes one from a string. The substring appends its
 * text to a builder as is, renders as a plain Run, and never reports an error.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

internal sealed class EditorTextPropertyFilterExpressionSubstring
    : TextExpressionSubstring<PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>>, IEditorPropertyFilterExpressionSubstring
{
    /// <summary>
    /// A null text is already rejected by the base constructor, which runs before this guard.
    /// </summary>
    public EditorTextPropertyFilterExpressionSubstring(string text) : base(text) => Guard.ThrowIf.Argument.IsNull(text);
}

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditorTextPropertyFilterExpressionSubstringCreator
    : IExpressionSubstringCreator<string, EditorTextPropertyFilterExpressionSubstring>
{
    public EditorTextPropertyFilterExpressionSubstring Create(string condition)
    {
        Guard.ThrowIf.Argument.IsNull(condition);
        return new EditorTextPropertyFilterExpressionSubstring(condition);
    }

    /// <summary>
    /// Builds exactly the same substring as Create; text substrings have a fixed false HasError, so
    /// no error state can be recorded here.
    /// </summary>
    public EditorTextPropertyFilterExpressionSubstring CreateWithError(string condition)
    {
        Guard.ThrowIf.Argument.IsNull(condition);
        return new EditorTextPropertyFilterExpressionSubstring(condition);
    }
}
