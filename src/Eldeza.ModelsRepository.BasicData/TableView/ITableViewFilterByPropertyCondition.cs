/*
 * Describes one property condition under a filter-by-family record. It refers to that record by
 * FilterByFamilyId and names a data-value field. It compares that field, using a
 * ComparisonOperator, against a reference held either as a TypedObject or as a formula string,
 * with a ReferenceValueType stored beside them. It also lists nested family field ids.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// The family name is the string literal "TableViewFilterByProperty" rather than a FamilyNames
    /// constant, and most properties below use the same literal as their category.
    /// </summary>
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(TableViewFilterByPropertyConditionEqualityComparer))]
    [PredefinedFamily("A5760D5E-9875-4A04-BD52-34979E2E8277", "TableViewFilterByProperty")]
    public interface ITableViewFilterByPropertyCondition : IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        [FamilyProperty(nameof(FilterByFamilyId), nameof(Resources.Strings.FilterByFamilyId), categoryName: "TableViewFilterByProperty", PropertyEditMode.Hidden)]
        InstanceId FilterByFamilyId { get; }

        [FamilyProperty(nameof(PropertyId), nameof(Resources.Strings.PropertyId), categoryName: "TableViewFilterByProperty", PropertyEditMode.ReadOnly)]
        DataValueFieldId PropertyId { get; }

        [FamilyProperty(nameof(ComparisonOperator), nameof(Resources.Strings.ComparisonOperator), categoryName: "TableViewFilterByProperty", PropertyEditMode.Editable)]
        ComparisonOperator ComparisonOperator { get; }

        [FamilyProperty(nameof(ReferenceValueType), nameof(Resources.Strings.ReferenceValueType), categoryName: "TableViewFilterByProperty", PropertyEditMode.Editable)]
        ReferenceValueType ReferenceValueType { get; }

        /// <summary>
        /// ReferenceValue and ReferenceValueFormula pass no edit mode, so both take the
        /// FamilyProperty default. They also share the ReferenceValue display resource key and are
        /// told apart only by their property names.
        /// </summary>
        [FamilyProperty(nameof(ReferenceValue), nameof(Resources.Strings.ReferenceValue), categoryName: "TableViewFilterByProperty")]
        TypedObject ReferenceValue { get; }

        [FamilyProperty(nameof(ReferenceValueFormula), nameof(Resources.Strings.ReferenceValue), categoryName: "TableViewFilterByProperty")]
        string ReferenceValueFormula { get; }

        /// <summary>
        /// This property takes its category from FamilyNames.TableViewColumnReflection rather than
        /// the "TableViewFilterByProperty" literal used by the other properties of this interface.
        /// </summary>
        [FamilyProperty(nameof(NestedFamilyFieldIdentifiers), nameof(Resources.Strings.NestedFamilyFieldIdentifiers), categoryName: FamilyNames.TableViewColumnReflection, PropertyEditMode.Editable)]
        IReadOnlyList<NestedFamilyFieldIdInHierarchy> NestedFamilyFieldIdentifiers { get; }
    }
}
