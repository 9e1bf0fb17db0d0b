/*
 * Immutable record bundling a filter expression with the tree item and property data it applies
 * to; the control replaces only the expression through a with-copy.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.CommonValueObjects.Editors;

public sealed record PropertyFilterData<TFilterExpression>(
    TFilterExpression Expression,
    ITemplateConfigurationTreeViewPropertyFilterItem TreeItem,
    IPropertyData PropertyData)
        where TFilterExpression : IFilterExpression;
