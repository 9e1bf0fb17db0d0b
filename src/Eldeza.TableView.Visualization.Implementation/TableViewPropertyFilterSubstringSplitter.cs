/*
 * Builds the display substrings for a table view property filter expression. The base splitter
 * handles the new-line and plain-text pieces, using the converter and the two creators passed to
 * it. This class supplies the piece for each filter condition. Each condition becomes a substring
 * that carries both the condition's identifier and its rendered text, so the editor can show the
 * text while staying linked to the condition.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.ExpressionEditor.Visualization;
    using Eldeza.ExpressionEditor.Visualization.Substring;
    using Eldeza.Functional;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.TableView.Visualization.Substrings;
    using Guard;

    /// <summary>
    /// Представляет разделитель подстрок для фильтра свойств табличного представления.
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class TableViewPropertyFilterSubstringSplitter :
        FilterExpressionSubstringSplitterBase<IFilterExpression<TableViewPropertyFilterCondition>,
            TableViewPropertyFilterCondition, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>>>,
        ITableViewPropertyFilterSubstringSplitter
    {
        /// <summary>
        /// Builds condition substrings from an identifier plus text, and is stored under the
        /// general substring type that the base class works with.
        /// </summary>
        private readonly IExpressionSubstringCreator<NamedPropertyFilterConditionId,
            IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>>> _substringCreator;

        public TableViewPropertyFilterSubstringSplitter(
            IPropertyFilterConditionToStringConverter converter,
            IExpressionSubstringCreator<None, FilterByPropertyNewLineSubstring> newLineSubstringCreator,
            IExpressionSubstringCreator<string, FilterByPropertyTextSubstring> textSubstringCreator,
            IExpressionSubstringCreator<NamedPropertyFilterConditionId, TableViewPropertyFilterConditionSubstring>
                substringCreator)
            : base(converter, newLineSubstringCreator, textSubstringCreator)
        {
            // These checks run only after the base constructor has already received the other
            // three arguments, because a base call always executes before the constructor body.
            ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));
            ThrowIf.Argument.IsNull(converter, nameof(converter));
            ThrowIf.Argument.IsNull(textSubstringCreator, nameof(textSubstringCreator));
            ThrowIf.Argument.IsNull(newLineSubstringCreator, nameof(newLineSubstringCreator));

            _substringCreator = substringCreator;
        }

        /// <inheritdoc />
        protected override IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>> CreateSubstring(
            TableViewPropertyFilterCondition condition, string conditionText, int index)
        {
            ThrowIf.Argument.IsNull(conditionText, nameof(conditionText));
            ThrowIf.Argument.IsNull(condition, nameof(condition));

            // Pairs the condition's own identifier with the text produced for it, so the resulting
            // substring is tied to that condition rather than matched by its text alone.
            return _substringCreator.Create(new NamedPropertyFilterConditionId(condition.ConditionId, conditionText));
        }
    }
}
