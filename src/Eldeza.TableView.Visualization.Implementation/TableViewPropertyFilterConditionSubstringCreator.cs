/*
 * Creates property filter condition substrings whose text is the condition name in square
 * brackets; for example, a name Length gives [Length].
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableViewPropertyFilterConditionSubstringCreator : IExpressionSubstringCreator<NamedPropertyFilterConditionId, TableViewPropertyFilterConditionSubstring>
{
    public TableViewPropertyFilterConditionSubstring Create(NamedPropertyFilterConditionId condition)
    {
        Guard.ThrowIf.Argument.IsNull(condition, nameof(condition));

        return new TableViewPropertyFilterConditionSubstring(condition.Id, "[" + condition.Name + "]", false);
    }

    /// <summary>
    /// Gives the same text as Create but flags it with an error, so its inline uses the error
    /// foreground.
    /// </summary>
    public TableViewPropertyFilterConditionSubstring CreateWithError(NamedPropertyFilterConditionId condition)
    {
        Guard.ThrowIf.Argument.IsNull(condition, nameof(condition));

        return new TableViewPropertyFilterConditionSubstring(condition.Id, "[" + condition.Name + "]", true);
    }
}
