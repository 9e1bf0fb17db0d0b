/*
 * Immutable per-field filter record that adapts its table-view expression and optional nested
 * filter to the IPropertyFilter interface.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView;

public sealed record FilterByProperty(DataValueFieldId FieldId,
                                      TableViewPropertyFilterExpression Expression,
                                      Optional<TableViewFilter> FilterByReferencedObject) :
    IPropertyFilter
{
    /// <summary>
    /// Retypes the nested filter as IInstanceFilter when present; an empty FilterByReferencedObject
    /// yields None.
    /// </summary>
    public Optional<IInstanceFilter> InstanceFilterByReferencedObject => 
        FilterByReferencedObject.HasValue ? new Optional<IInstanceFilter>(FilterByReferencedObject.Value) : Optional<IInstanceFilter>.None;

    public IFilterExpression GetExpression() => Expression;
}
