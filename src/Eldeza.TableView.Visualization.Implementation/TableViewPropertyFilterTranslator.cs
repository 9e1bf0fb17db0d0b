/*
 * Provides the table view's property filter translator, which passes the expression on unchanged
 * by wrapping it in a translated-filter object.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.TableView.Visualization.Implementation;

namespace Eldeza.TableView.Visualization.Implementation
{
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.ExpressionEditor.Visualization;
    using Guard;

    /// <inheritdoc />
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class TableViewPropertyFilterTranslator : IPropertyFilterTranslator<TableViewPropertyFilterExpression>
    {
        /// <inheritdoc />
        public ITranslatedPropertyFilter<TableViewPropertyFilterExpression> Translate(
            TableViewPropertyFilterExpression initialExpression)
        {
            ThrowIf.Argument.IsNull(initialExpression, nameof(initialExpression));
            // No conversion happens here; a new wrapper object is created on every call.
            return new TranslatedTableViewPropertyFilter(initialExpression);
        }
    }
}
