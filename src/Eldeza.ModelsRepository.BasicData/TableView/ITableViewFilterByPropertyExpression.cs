/*
 * Describes an expression over property conditions. It refers to a filter-by-family record, names
 * a data-value field, holds the Expression text and lists InstanceIds in
 * FiltersByPropertyConditionsIds. Apart from Expression, which passes no edit mode, its properties
 * are hidden or read-only.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// Its PredefinedFamily name is the same literal that ITableViewFilterByPropertyCondition
    /// passes, while its GUID differs and its properties use the separate category
    /// "TableViewPropertyFilterExpression".
    /// </summary>
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewFilterByPropertyExpressionEqualityComparer))]
    [PredefinedFamily("34D14706-DC19-40C5-9584-1BBD3535AB52", "TableViewFilterByProperty")]
    public interface ITableViewFilterByPropertyExpression : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty(nameof(FilterByFamilyId), nameof(Resources.Strings.FilterByFamilyId), categoryName: "TableViewPropertyFilterExpression", PropertyEditMode.Hidden)]
        InstanceId FilterByFamilyId { get; }

        [FamilyProperty(nameof(PropertyId), nameof(Resources.Strings.PropertyId), categoryName: "TableViewPropertyFilterExpression", PropertyEditMode.ReadOnly)]
        DataValueFieldId PropertyId { get; }

        [FamilyProperty(nameof(Expression), nameof(Resources.Strings.Expression), categoryName: "TableViewPropertyFilterExpression")]
        string Expression { get; }

        [FamilyProperty(nameof(FiltersByPropertyConditionsIds), nameof(Resources.Strings.FiltersByPropertyIds), categoryName: "TableViewPropertyFilterExpression", PropertyEditMode.ReadOnly)]
        IReadOnlyList<InstanceId> FiltersByPropertyConditionsIds { get; }
    }
}
