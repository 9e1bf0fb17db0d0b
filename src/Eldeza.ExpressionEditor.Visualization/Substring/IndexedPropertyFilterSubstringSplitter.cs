/*
 * Splits a property filter expression into substrings for builders keyed by int. The base class
 * receives the converter and the new-line and text creators; this class supplies only
 * CreateSubstring, which the base calls for each condition with its text and index. That text and
 * index are packed into an IndexedPropertyFilterConditionDescription and handed to the condition
 * creator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Substring.Indexed;
using Eldeza.ExpressionEditor.Visualization.Substring.Indexed.Creators;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IndexedPropertyFilterSubstringSplitter
    : FilterExpressionSubstringSplitterBase<IFilterExpression<PropertyFilterCondition>, PropertyFilterCondition,
        IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>>>,
      IIndexedPropertyFilterSubstringSplitter
{
    /// <summary>
    /// Declared with the general substring result type although the constructor receives a creator
    /// of IndexedPropertyFilterConditionSubstring; the assignment compiles only because the creator
    /// interface is covariant in its result type.
    /// </summary>
    private readonly IExpressionSubstringCreator<IndexedPropertyFilterConditionDescription,
        IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>>> _substringCreator;

    public IndexedPropertyFilterSubstringSplitter(
        IPropertyFilterConditionToStringConverter converter,
        IExpressionSubstringCreator<None, IndexedNewLinePropertyFilterExpressionSubstring> newLineSubstringCreator,
        IExpressionSubstringCreator<string, IndexedTextPropertyFilterExpressionSubstring> textSubstringCreator,
        IExpressionSubstringCreator<
            IndexedPropertyFilterConditionDescription,
            IndexedPropertyFilterConditionSubstring> substringCreator
    )
        : base(converter, newLineSubstringCreator, textSubstringCreator)
    {
        // These checks run after the base constructor has already received converter,
        // newLineSubstringCreator and textSubstringCreator.
        Guard.ThrowIf.Argument.IsNull(substringCreator);
        Guard.ThrowIf.Argument.IsNull(converter);
        Guard.ThrowIf.Argument.IsNull(textSubstringCreator);
        Guard.ThrowIf.Argument.IsNull(newLineSubstringCreator);
        _substringCreator = substringCreator;
    }

    protected override IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<int>> CreateSubstring(
        PropertyFilterCondition condition,
        string conditionText,
        int index
    )
    {
        Guard.ThrowIf.Argument.IsNull(conditionText);
        // The description constructor rejects a null name and a negative index, so a negative
        // index throws here before the creator is called.
        return _substringCreator.Create(new IndexedPropertyFilterConditionDescription(
            conditionText,
            index));
    }
}
