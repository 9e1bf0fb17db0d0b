using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Splits a table view property filter's expression into the expression editor's pieces.
/// </summary>
internal interface ITableViewPropertyFilterSubstringSplitter
    : IExpressionToSubstringSplitter<IFilterExpression<TableViewPropertyFilterCondition>, IExpressionSubstring<PropertyFilterExpressionReferenceBuilder<FamilyId>>>;
