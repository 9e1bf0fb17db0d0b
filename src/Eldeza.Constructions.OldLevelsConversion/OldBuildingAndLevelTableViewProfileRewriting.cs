/*
 * Works out how a table view profile's filters, column field lists and filter conditions must be
 * rewritten, given a table of field replacements, and gathers the results into one value. Plan
 * turns the three filter kinds into internal filter records and passes them to the filters
 * planner. It then rewrites each column's field lists, and finally plans conditions against the
 * filters plan it produced. A single builder of fields that could not be rewritten is handed to
 * every step and frozen only at the end, so its entries follow the order of those steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Constructions.OldLevelsConversion.Filters;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Constructions.OldLevelsConversion;

/// <summary>
/// Result of a rewrite plan; the constructor is private, so instances come only from Plan.
/// </summary>
public sealed class OldBuildingAndLevelTableViewProfileRewriting
{
    private OldBuildingAndLevelTableViewProfileRewriting(OldBuildingAndLevelFiltersRewriting filters,
        ConstantList<RewrittenFields> columnFields, ConstantList<RewrittenNestedFieldIds> columnNestedFieldIds,
        ConstantList<OldBuildingAndLevelFiltersRewriting.ReplacedProperty> conditionProperties,
        ConstantList<RewrittenNestedFieldIds> conditionFormulaNestedFieldIds,
        ConstantList<OldFamilyField> notRewrittenFields)
    {
        Filters = filters;
        ColumnFields = columnFields;
        ColumnNestedFieldIds = columnNestedFieldIds;
        ConditionProperties = conditionProperties;
        ConditionFormulaNestedFieldIds = conditionFormulaNestedFieldIds;
        NotRewrittenFields = notRewrittenFields;
    }

    public OldBuildingAndLevelFiltersRewriting Filters { get; }

    public ConstantList<RewrittenFields> ColumnFields { get; }

    public ConstantList<RewrittenNestedFieldIds> ColumnNestedFieldIds { get; }

    public ConstantList<OldBuildingAndLevelFiltersRewriting.ReplacedProperty> ConditionProperties { get; }

    public ConstantList<RewrittenNestedFieldIds> ConditionFormulaNestedFieldIds { get; }

    public ConstantList<OldFamilyField> NotRewrittenFields { get; }

    /// <summary>
    /// True only when the filters plan, both column lists and the condition nested-field list are
    /// all empty.
    /// </summary>
    public bool IsEmpty =>
        Filters.IsEmpty &&
        ColumnFields.IsEmpty &&
        ColumnNestedFieldIds.IsEmpty &&
        ConditionFormulaNestedFieldIds.IsEmpty;

    public static OldBuildingAndLevelTableViewProfileRewriting Plan(OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<ITableViewColumnReflection> reflections, ReadOnlyList<ITableViewFilterByFamily> filtersByFamily,
        ReadOnlyList<ITableViewFilterByPropertyExpression> filtersByPropertyExpressions,
        ReadOnlyList<ITableViewFilterByPropertyCondition> filtersByPropertyConditions,
        ReadOnlyList<ITableViewFilterByReferencedObject> filtersByReferencedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
        // ReadOnlyList is a struct, so each guard checks IsValid to reject a list that was never
        // initialized rather than testing for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(reflections.IsValid, nameof(reflections));
        Guard.ThrowIf.Argument.IsStructNotInitialized(filtersByFamily.IsValid, nameof(filtersByFamily));
        Guard.ThrowIf.Argument.IsStructNotInitialized(filtersByPropertyExpressions.IsValid,
            nameof(filtersByPropertyExpressions));
        Guard.ThrowIf.Argument.IsStructNotInitialized(filtersByPropertyConditions.IsValid,
            nameof(filtersByPropertyConditions));
        Guard.ThrowIf.Argument.IsStructNotInitialized(filtersByReferencedObjects.IsValid,
            nameof(filtersByReferencedObjects));

        // Shared sink: the filters planner, every TryRewrite call and PlanConditions append fields
        // they could not rewrite here.
        var notRewrittenFields = ConstantList.CreateBuilder<OldFamilyField>();

        var replacedFamilyFilters = SelectFamilyFilters(filtersByFamily);
        var replacedPropertyFilters = SelectPropertyFilters(filtersByPropertyExpressions);
        var replacedReferenceFilters = SelectReferencedObjectFilters(filtersByReferencedObjects);

        // The filter records are passed as read-only views; the returned plan feeds both the
        // Filters property and the condition step below.
        var fieldReplacingFilters = OldBuildingAndLevelFilters.Plan(fieldReplacements,
            replacedFamilyFilters.ToReadOnly(), replacedPropertyFilters.ToReadOnly(), replacedReferenceFilters.ToReadOnly(),
            notRewrittenFields);

        var columnFields = ConstantList.CreateBuilder<RewrittenFields>();
        var columnNestedFiledIds = ConstantList.CreateBuilder<RewrittenNestedFieldIds>();

        // A column adds an entry to a list only when TryRewrite returns true for it. A column
        // returning false in both calls contributes nothing. One returning true in both appears in
        // ColumnFields and in ColumnNestedFieldIds under the same FamilyId.
        foreach (var reflection in reflections)
        {
            if (OldBuildingAndLevelFieldLists.TryRewrite(fieldReplacements, reflection.FamilyFieldIdentifiers.ToReadOnly(),
                    notRewrittenFields, out var fields))
            {
                columnFields.Add(new RewrittenFields(reflection.FamilyId, fields));
            }

            if (OldBuildingAndLevelFieldLists.TryRewrite(fieldReplacements,
                    reflection.NestedFamilyFieldIdentifiers.ToReadOnly(), notRewrittenFields, out var nestedFieldIds))
            {
                columnNestedFiledIds.Add(new RewrittenNestedFieldIds(reflection.FamilyId, nestedFieldIds));
            }
        }

        // Must run after the filters plan, because conditions are matched against the family
        // filters that plan reports as replaced.
        var (conditionProperties, conditionNestedFieldIds) = PlanConditions(fieldReplacements, fieldReplacingFilters,
            filtersByPropertyConditions, notRewrittenFields);

        // notRewrittenFields is frozen last, after every step that appends to it has run.
        return new OldBuildingAndLevelTableViewProfileRewriting(fieldReplacingFilters, columnFields.MoveToConstant(),
            columnNestedFiledIds.MoveToConstant(), conditionProperties, conditionNestedFieldIds,
            notRewrittenFields.MoveToConstant());
    }

    private static (ConstantList<OldBuildingAndLevelFiltersRewriting.ReplacedProperty> Properties,
        ConstantList<RewrittenNestedFieldIds> NestedFieldIds) PlanConditions(OldBuildingAndLevelFieldReplacements fieldReplacements,
            OldBuildingAndLevelFiltersRewriting filters, ReadOnlyList<ITableViewFilterByPropertyCondition> filtersByPropertyConditions,
            ConstantList<OldFamilyField>.Builder notRewrittenFields)
    {
        // Maps each replaced family filter's Id to its old facade id; Dictionary.Add throws
        // ArgumentException if two replaced filters share an Id.
        var replacedFamilyFilters = new Dictionary<FamilyId, FamilyFacadeId>();
        foreach (var filter in filters.ReplacedFamilyFilters)
        {
            replacedFamilyFilters.Add(filter.Id, filter.OldFacadeId);
        }

        var conditionProperties = ConstantList.CreateBuilder<OldBuildingAndLevelFiltersRewriting.ReplacedProperty>();
        var conditionNestedFieldIds = ConstantList.CreateBuilder<RewrittenNestedFieldIds>();

        foreach (var condition in filtersByPropertyConditions)
        {
            var filterByFamilyId = new FamilyId(condition.FilterByFamilyId);
            // Example: a condition whose FilterByFamilyId is 7 is rewritten only if family filter
            // 7 was replaced, with old facade A, and the replacements hold a value field for A and
            // the condition's PropertyId. It is then recorded under the condition's own FamilyId.
            // If filter 7 was not replaced, the lookup fails and no property entry is made.
            if (replacedFamilyFilters.TryGetValue(filterByFamilyId, out var filterByOldFamilyFacadeId) &&
                fieldReplacements.TryGetReplacingValueField(filterByOldFamilyFacadeId, condition.PropertyId, out var newField))
            {
                conditionProperties.Add(new OldBuildingAndLevelFiltersRewriting.ReplacedProperty(condition.FamilyId, newField));
            }

            // Nested field ids are rewritten for every condition, independently of whether its
            // property was replaced above.
            if (OldBuildingAndLevelFieldLists.TryRewrite(fieldReplacements,
                    condition.NestedFamilyFieldIdentifiers.ToReadOnly(), notRewrittenFields, out var nestedFieldIds))
            {
                conditionNestedFieldIds.Add(new RewrittenNestedFieldIds(condition.FamilyId, nestedFieldIds));
            }
        }

        return (conditionProperties.MoveToConstant(), conditionNestedFieldIds.MoveToConstant());
    }

    private static List<OldBuildingAndLevelFilters.FamilyFilter> SelectFamilyFilters(
        ReadOnlyList<ITableViewFilterByFamily> filtersByFamily)
    {
        // Capacity is preset to the input count since each input yields exactly one record.
        var familyFilters = new List<OldBuildingAndLevelFilters.FamilyFilter>(filtersByFamily.Count);
        foreach (var filter in filtersByFamily)
        {
            // FilterId is wrapped as a FamilyId, and location and level are combined into one
            // hierarchy position; the index is carried over unchanged.
            familyFilters.Add(new OldBuildingAndLevelFilters.FamilyFilter(filter.FamilyId, new FamilyId(filter.FilterId),
                filter.SelectedFamilyFacadeId, filter.FamilyCondition,
                new FamilyLocationInHierarchy(filter.FamilyLocation, filter.FamilyLocationLevel), filter.Index));
        }

        return familyFilters;
    }

    private static List<OldBuildingAndLevelFilters.PropertyFilter> SelectPropertyFilters(
        ReadOnlyList<ITableViewFilterByPropertyExpression> filtersByPropertyExpressions)
    {
        var propertyFilters = new List<OldBuildingAndLevelFilters.PropertyFilter>(filtersByPropertyExpressions.Count);
        foreach (var filter in filtersByPropertyExpressions)
        {
            // The last argument is true when the expression has at least one condition attached.
            propertyFilters.Add(new OldBuildingAndLevelFilters.PropertyFilter(filter.FamilyId,
                new FamilyId(filter.FilterByFamilyId), filter.PropertyId, filter.FiltersByPropertyConditionsIds.Count > 0));
        }

        return propertyFilters;
    }

    private static List<OldBuildingAndLevelFilters.ReferencedObjectFilter> SelectReferencedObjectFilters(
        ReadOnlyList<ITableViewFilterByReferencedObject> filtersByReferencedObjects)
    {
        var referencedObjectFilters =
            new List<OldBuildingAndLevelFilters.ReferencedObjectFilter>(filtersByReferencedObjects.Count);
        foreach (var filter in filtersByReferencedObjects)
        {
            // FilterByPropertyId is passed on wrapped as a FamilyId, as the record's constructor
            // takes it.
            referencedObjectFilters.Add(new OldBuildingAndLevelFilters.ReferencedObjectFilter(filter.FamilyId,
                new FamilyId(filter.FilterByPropertyId)));
        }

        return referencedObjectFilters;
    }

    /// <summary>
    /// Rewritten top-level field ids of one family, keyed by that family's id.
    /// </summary>
    public readonly record struct RewrittenFields(FamilyId Id, ConstantList<FamilyFieldIdInHierarchy> Fields);

    /// <summary>
    /// Rewritten nested field ids of one family, used for both column and condition entries.
    /// </summary>
    public readonly record struct RewrittenNestedFieldIds(FamilyId Id, ConstantList<NestedFamilyFieldIdInHierarchy> NestedFieldIds);
}
