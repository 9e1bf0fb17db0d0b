/*
 * Plans how a view template's building and level filters are rewritten, without changing any
 * input. Plan checks its arguments and turns each raw family, property and referenced-object
 * filter into the record form that OldBuildingAndLevelFilters.Plan takes, and that call plans the
 * filters themselves. PlanConditions then rewrites the field identifiers inside each property
 * filter's condition formulas. Both steps add to one shared builder of fields that could not be
 * rewritten. The result holds the planned filters, the rewritten conditions and those fields,
 * frozen into constant lists.
 */
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.OldLevelsConversion;

/// <summary>
/// Planned rewriting of old building and level view templates to invalid new ones that can be easily fixed from the UI.
/// </summary>
public sealed class OldBuildingAndLevelViewTemplateRewriting
{
    private OldBuildingAndLevelViewTemplateRewriting(
        OldLevelsConversion.Filters.OldBuildingAndLevelFiltersRewriting filters,
        ConstantList<RewrittenConditions> conditions,
        ConstantList<OldFamilyField> notRewrittenFields)
    {
        Filters = filters;
        Conditions = conditions;
        NotRewrittenFields = notRewrittenFields;
    }

    /// <summary>
    /// Gets the planned rewriting of family, filter by property and filter by referenced object filters.
    /// </summary>
    public OldLevelsConversion.Filters.OldBuildingAndLevelFiltersRewriting Filters { get; }

    /// <summary>
    /// Gets the property filter conditions after rewriting.
    /// </summary>
    public ConstantList<RewrittenConditions> Conditions { get; }

    /// <summary>
    /// Gets the fields that are applied in filtering but cannot be rewritten for some reason.
    /// </summary>
    /// <remarks>
    /// If this list is not empty, this view template should be alerted to the user.
    /// </remarks>
    public ConstantList<OldFamilyField> NotRewrittenFields { get; }

    /// <summary>
    /// Gets value indicating whether there was no NET-involved filter in view template.
    /// </summary>
    public bool IsEmpty
    {
        // Depends only on the filters and conditions, so a template can be empty while
        // NotRewrittenFields still lists fields.
        get => Filters.IsEmpty && Conditions.IsEmpty;
    }

    /// <summary>
    /// Plans the rewriting of view templates.
    /// </summary>
    public static OldBuildingAndLevelViewTemplateRewriting Plan(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<IDwgViewTemplateFamilyFilter> familyFilters,
        ReadOnlyList<IDwgViewTemplatePropertyFilter> propertyFilters,
        ReadOnlyList<IDwgViewTemplateFilterByReferencedObject> filtersByReferencedObject)
    {
        ThrowIf.Argument.IsNull(fieldReplacements, nameof(fieldReplacements));
        // ReadOnlyList is a struct, so each list is checked through IsValid to reject a default,
        // uninitialized value instead of checking for null.
        ThrowIf.Argument.IsStructNotInitialized(familyFilters.IsValid, nameof(familyFilters));
        ThrowIf.Argument.IsStructNotInitialized(propertyFilters.IsValid, nameof(propertyFilters));
        ThrowIf.Argument.IsStructNotInitialized(filtersByReferencedObject.IsValid, nameof(filtersByReferencedObject));

        // Passed to both the filter planning and PlanConditions, so it is frozen only at the
        // return, after both calls have added to it.
        var notRewrittenFields = ConstantList.CreateBuilder<OldFamilyField>();

        var filters = OldLevelsConversion.Filters.OldBuildingAndLevelFilters.Plan(
            fieldReplacements,
            SelectFamilyFilters(familyFilters).ToReadOnly(),
            SelectPropertyFilters(propertyFilters).ToReadOnly(),
            SelectReferencedObjectFilters(filtersByReferencedObject).ToReadOnly(),
            notRewrittenFields);

        // Takes the original property filters, not the selected records, because it needs their
        // actual conditions.
        var conditions = PlanConditions(fieldReplacements, propertyFilters, notRewrittenFields);

        return new OldBuildingAndLevelViewTemplateRewriting(filters, conditions, notRewrittenFields.MoveToConstant());
    }

    /// <summary>
    /// Emits an entry only for property filters where at least one condition was rewritten, keeping
    /// all of that filter's conditions in their original order. Filters with no rewritten condition
    /// are left out, so an empty input gives an empty list.
    /// </summary>
    private static ConstantList<RewrittenConditions> PlanConditions(
        OldBuildingAndLevelFieldReplacements fieldReplacements,
        ReadOnlyList<IDwgViewTemplatePropertyFilter> propertyFilters,
        ConstantList<OldFamilyField>.Builder notRewrittenFields)
    {
        var allConditions = ConstantList.CreateBuilder<RewrittenConditions>();

        foreach (var propertyFilter in propertyFilters)
        {
            var allConditionsInFilter = propertyFilter.PropertyFilterConditions;

            // Stays default until the first rewritten condition in this filter, so no builder is
            // made for filters that need no change.
            ConstantList<PropertyFilterCondition>.Builder selectedConditions = default;

            bool needRewrite = false;

            for (int i = 0; i < allConditionsInFilter.Count; i++)
            {
                var condition = allConditionsInFilter[i];

                var valueFormula = condition.ReferenceValue.FormulaValue;

                // When this returns false, the condition is kept unchanged if a copy is being
                // built.
                if (OldBuildingAndLevelFieldLists.TryRewrite(fieldReplacements, valueFormula.PropertyIdentifiers, notRewrittenFields, out var rewrittenFieldIdentifiers))
                {
                    if (!needRewrite)
                    {
                        // Seeds the builder with the conditions before index i, none of which were
                        // rewritten. For conditions A, B, C where only B is rewritten, this runs
                        // at i = 1 with A, then B' is added, and C is appended by the else branch,
                        // giving A, B', C.
                        selectedConditions = ListCopies.CopyFirst(allConditionsInFilter.ToReadOnly(), i);
                        needRewrite = true;
                    }

                    // The with expression keeps every other member of the reference value and the
                    // formula text, and replaces only the identifiers the formula uses.
                    var rewrittenValue = condition.ReferenceValue with { FormulaValue = new ReferenceValueFormula(valueFormula.Formula, rewrittenFieldIdentifiers) };

                    selectedConditions.Add(new(rewrittenValue, condition.Operator));
                }
                else
                {
                    // Before the first rewrite there is no builder yet; unchanged earlier
                    // conditions are picked up by the copy when a rewrite first occurs.
                    if (needRewrite)
                    {
                        selectedConditions.Add(condition);
                    }
                }
            }

            if (needRewrite)
            {
                // The rewritten list is keyed by the property filter's own FamilyId.
                allConditions.Add(new(propertyFilter.FamilyId, selectedConditions.MoveToConstant()));
            }
        }

        return allConditions.MoveToConstant();
    }

    private static List<OldLevelsConversion.Filters.OldBuildingAndLevelFilters.FamilyFilter> SelectFamilyFilters(ReadOnlyList<IDwgViewTemplateFamilyFilter> familyFilters)
    {
        // Gives one record per input filter, in input order, with the capacity preset to the input
        // count.
        var familyFiltersSelected = new List<OldLevelsConversion.Filters.OldBuildingAndLevelFilters.FamilyFilter>(familyFilters.Count);

        foreach (var familyFilter in familyFilters)
        {
            // Wraps the owning instance filter id as a FamilyId and combines the location and its
            // level into one FamilyLocationInHierarchy.
            familyFiltersSelected.Add(new(familyFilter.FamilyId, new FamilyId(familyFilter.OwningInstanceFilterId), familyFilter.SelectedFamilyFacadeId, familyFilter.FamilyCondition, new FamilyLocationInHierarchy(familyFilter.FamilyLocation, familyFilter.FamilyLocationLevel), familyFilter.SerialNumberInInstanceFilter));
        }

        return familyFiltersSelected;
    }

    private static List<OldLevelsConversion.Filters.OldBuildingAndLevelFilters.PropertyFilter> SelectPropertyFilters(ReadOnlyList<IDwgViewTemplatePropertyFilter> propertyFilters)
    {
        var propertyFiltersSelected = new List<OldLevelsConversion.Filters.OldBuildingAndLevelFilters.PropertyFilter>(propertyFilters.Count);

        foreach (var propertyFilter in propertyFilters)
        {
            // The last argument tells the filter planner whether this property filter has any
            // conditions at all.
            propertyFiltersSelected.Add(new(propertyFilter.FamilyId, new FamilyId(propertyFilter.OwningFamilyFilterId), propertyFilter.PropertyId, propertyFilter.PropertyFilterConditions.Count > 0));
        }

        return propertyFiltersSelected;
    }

    private static List<OldLevelsConversion.Filters.OldBuildingAndLevelFilters.ReferencedObjectFilter> SelectReferencedObjectFilters(ReadOnlyList<IDwgViewTemplateFilterByReferencedObject> filtersByReferencedObject)
    {
        var referencedObjectFiltersSelected = new List<OldLevelsConversion.Filters.OldBuildingAndLevelFilters.ReferencedObjectFilter>(filtersByReferencedObject.Count);

        foreach (var referencedObjectFilter in filtersByReferencedObject)
        {
            // Only the family id and the FilterByPropertyId link are carried over from each
            // referenced-object filter.
            referencedObjectFiltersSelected.Add(new(referencedObjectFilter.FamilyId, referencedObjectFilter.FilterByPropertyId));
        }

        return referencedObjectFiltersSelected;
    }

    /// <summary>
    /// Rewritten conditions for a single property filter.
    /// </summary>
    public readonly record struct RewrittenConditions(
        FamilyId PropertyFilterId,
        ConstantList<PropertyFilterCondition> AllConditions);
}
