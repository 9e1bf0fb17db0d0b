/*
 * Builds an IndexedPropertyFilterConditionSubstring from a condition description. The condition
 * name is wrapped in square brackets, and the description's serial number in the property filter
 * is carried along.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IndexedPropertyFilterConditionSubstringCreator
    : IExpressionSubstringCreator<IndexedPropertyFilterConditionDescription, IndexedPropertyFilterConditionSubstring>
{
    public IndexedPropertyFilterConditionSubstring Create(IndexedPropertyFilterConditionDescription conditionDescription)
    {
        // For example, a ConditionName of "Area" gives the text "[Area]". The last argument is
        // false here and true in CreateWithError, which is the only difference between the two
        // methods.
        return new IndexedPropertyFilterConditionSubstring($"[{conditionDescription.ConditionName}]", conditionDescription.SerialNumberInPropertyFilter, false);
    }

    public IndexedPropertyFilterConditionSubstring CreateWithError(IndexedPropertyFilterConditionDescription conditionDescription)
    {
        return new IndexedPropertyFilterConditionSubstring($"[{conditionDescription.ConditionName}]", conditionDescription.SerialNumberInPropertyFilter, true);
    }
}
