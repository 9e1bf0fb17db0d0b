/*
 * Turns a flat TableViewProfileBuildInput, whose rows point at their parents by id, into a
 * TableViewProfile tree of columns, groups, reflections and filters. Build calls GetColumns for
 * the ordered column list and GetGroups for the groups. GetGroups buckets column reflections by
 * group once and derives each group's column sorting order from them. It then builds the content
 * control group, if any, apart from the others. GroupFiltersBuilder indexes the filter tables by
 * parent id up front, so each group's filters are resolved by dictionary lookups rather than by
 * rescanning the input lists.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.TableView.ProfileDataBuilding;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentTableViewProfileBuilder : IConcurrentTableViewProfileBuilder
{
    /// <summary>
    /// Makes a FamilyId from an InstanceId made of two freshly generated GUIDs, so each call yields
    /// a distinct id.
    /// </summary>
    private static FamilyId NewFamilyId()
    {
        var instanceId = new InstanceId(new(new(Guid.NewGuid()), new(Guid.NewGuid())));

        return new(instanceId);
    }

    /// <summary>
    /// The input is null-checked before anything else reads it. Groups are built first so the
    /// content control group can be wrapped together with the profile's filtering and duplication
    /// settings. Every other profile setting is copied through unchanged.
    /// </summary>
    public TableViewProfile Build(TableViewProfileBuildInput input)
    {
        ThrowIf.Argument.IsNull(input);

        var (groups, contentControlGroup) = GetGroups(input);

        return new(input.Name, 
                   GetColumns(input), 
                   groups, 
                   new(contentControlGroup, input.Profile.ControlElementsFiltering, input.Profile.ControlElementsDuplication),
                   input.Profile.HideEmptyColumnsInEditor, 
                   input.Profile.GlobalCounterInitialValue, 
                   input.Profile.ExportToWordTemplate, 
                   input.Profile.ExportToDwgTemplate, 
                   input.Profile.TitlePageTemplate, 
                   input.Profile.FirstPageTemplate, 
                   input.Profile.SubsequentPagesTemplate);
    }

    private static ConstantList<ColumnInfo> GetColumns(TableViewProfileBuildInput input)
    {
        // When there are no columns, the shared empty list is returned without building a LINQ
        // pipeline.
        if (input.Columns.Count == 0)
        {
            return ConstantList<ColumnInfo>.Empty;
        }

        // Columns are sorted by ascending Index, so input indexes 2, 0, 1 come out as 0, 1, 2.
        // OrderBy is stable, so columns with equal indexes keep their input order.
        return input.Columns.OrderBy(static c => c.Index)
                            .Select(static c => new ColumnInfo(c.FamilyId.AsUntyped(), 
                                                               c.Name, 
                                                               c.ColumnWidth, 
                                                               c.DisplayMode))
                            .ToConstantList();
    }

    private static (ConstantList<TableViewGroup> Groups, TableViewGroup? ContentControlGroup) GetGroups(TableViewProfileBuildInput input)
    {
        // Reflections are bucketed by group once here, and the same buckets feed both the sorting
        // orders and every GetGroup call.
        var reflectionsByGroups = GroupItems(input.Reflections.ToReadOnly(), 
                                             static r => r.GroupId);

        var columnsSortingOrders = ArrangeColumnsBySortingOrdersOfGroups(reflectionsByGroups);

        // Maps each column's FamilyId to its Index. GetReflections uses this map to order a
        // group's reflections the same way the columns are ordered.
        var columnOrder = input.Columns.ToConstantDictionary(static c => c.FamilyId, 
                                                             static c => c.Index);

        var groupFiltersBuilder = new GroupFiltersBuilder(input);

        // The content control group is picked by matching its untyped FamilyId against the profile
        // setting. The first match wins, and no match leaves the result null.
        var contentControlGroup = input.Groups.FirstOrDefault(g => g.FamilyId.AsUntyped() == input.Profile.ContentControlGroup);

        // The content control group is always built with no inner groups.
        var contentControlTableViewGroup = contentControlGroup is not null ? GetGroup(contentControlGroup,
                                                                                       columnOrder,
                                                                                       ConstantList<TableViewGroup>.Empty, 
                                                                                       reflectionsByGroups,
                                                                                       groupFiltersBuilder,
                                                                                       columnsSortingOrders)
                                                                           : default;

        // The content control group id is passed along as well, so GetGroupsExceptContentControl
        // can leave that group out of the regular list.
        return (GetGroupsExceptContentControl(input.Groups.ToReadOnly(),
                                              input.Profile.ContentControlGroup,
                                              reflectionsByGroups,
                                              columnsSortingOrders,
                                              columnOrder,
                                              groupFiltersBuilder), contentControlTableViewGroup);
    }

    private readonly ref partial struct GroupFiltersBuilder
    {
        /// <summary>
        /// Filters keyed by the group they belong to.
        /// </summary>
        private readonly ReadOnlyDictionary<FamilyId, List<ITableViewFilter>> _filtersByGroups;

        /// <summary>
        /// Family filters keyed by their parent filter id.
        /// </summary>
        private readonly ReadOnlyDictionary<FamilyId, List<ITableViewFilterByFamily>> _familyFiltersByFilter;

        /// <summary>
        /// Property conditions keyed by the family filter they belong to. In the legacy layout
        /// these are the only property-level rows.
        /// </summary>
        private readonly ReadOnlyDictionary<FamilyId, List<ITableViewFilterByPropertyCondition>> _propertyFiltersConditionsByFamilyFilter;

        /// <summary>
        /// Property expressions keyed by their family filter. Each expression names the conditions
        /// it uses by id.
        /// </summary>
        private readonly ReadOnlyDictionary<FamilyId, List<ITableViewFilterByPropertyExpression>> _propertyFilterExpressionsByFamilyFilter;

        /// <summary>
        /// Holds a single referenced-object filter per key rather than a list, keyed by the id of
        /// the property filter it hangs under.
        /// </summary>
        private readonly ReadOnlyDictionary<FamilyId, ITableViewFilterByReferencedObject> _referencedObjectFiltersByPropertyFilter;

        private readonly bool _workingWithLegacySingleConditionFilter;
        
        /// <summary>
        /// All lookups are built once in the constructor, so the later recursive walks do only
        /// dictionary reads. Every table goes through GroupItems, so a parent with several children
        /// keeps them in input order.
        /// </summary>
        public GroupFiltersBuilder(TableViewProfileBuildInput input)
        {
            ThrowIf.Argument.IsNull(input);
            _filtersByGroups = GroupItems(input.Filters.ToReadOnly(), 
                                          static f => new FamilyId(f.GroupId));

            _familyFiltersByFilter = GroupItems(input.FiltersByFamily.ToReadOnly(),
                                                static f => new FamilyId(f.FilterId));

            _propertyFiltersConditionsByFamilyFilter = GroupItems(input.FiltersByPropertyConditions.ToReadOnly(),
                                                                  static f => new FamilyId(f.FilterByFamilyId));

            _propertyFilterExpressionsByFamilyFilter = GroupItems(input.FiltersByPropertyExpressions.ToReadOnly(),
                                                                  static expression => new FamilyId(expression.FilterByFamilyId));

            _referencedObjectFiltersByPropertyFilter = input.FiltersByReferencedObjects.ToDictionary(static f => new FamilyId(f.FilterByPropertyId));

            // When the input has no property expressions at all, the builder treats the whole
            // input as the legacy format, where property filters are bare conditions.
            _workingWithLegacySingleConditionFilter = _propertyFilterExpressionsByFamilyFilter.IsEmpty;
        }

        /// <summary>
        /// Builds a property filter from an expression, its resolved conditions and an optional
        /// referenced-object filter. The referenced-object filter is looked up by the expression's
        /// own FamilyId and must already be in referencedObjectFilters, or it becomes None.
        /// </summary>
        private FilterByProperty GetFilterByProperty(ITableViewFilterByPropertyExpression expression,
                                                     ReadOnlyDictionary<FamilyId, TableViewFilter> referencedObjectFilters)
        {
            var conditions = GetConditionsOfExpression(expression);

            Optional<TableViewFilter> optionalReferencedObjectFilter = referencedObjectFilters.TryGetValue(expression.FamilyId, out var referencedObjectFilter) 
                                                                       ? referencedObjectFilter
                                                                       : Optional<TableViewFilter>.None;


            var propertyFilterExpression = new TableViewPropertyFilterExpression(expression.FamilyId, 
                                                                                 expression.Expression, 
                                                                                 conditions);

            return new(expression.PropertyId, 
                       propertyFilterExpression, 
                       optionalReferencedObjectFilter);
        }

        /// <summary>
        /// The field is taken by readonly reference, so the dictionary field is not copied into a
        /// local.
        /// </summary>
        private ConstantList<TableViewPropertyFilterCondition> GetConditionsOfExpression(ITableViewFilterByPropertyExpression expression)
        {
            ref readonly var propertyFiltersConditions = ref _propertyFiltersConditionsByFamilyFilter;

            // When the expression's family filter has no conditions at all, the result is empty,
            // whatever ids the expression lists.
            if (!propertyFiltersConditions.TryGetValue(new(expression.FilterByFamilyId), out var filtersByPropertyConditions))
            {
                return ConstantList<TableViewPropertyFilterCondition>.Empty;
            }

            // Capacity is the number of requested ids, which is an upper bound because ids without
            // a match are skipped.
            var builder = ConstantList.CreateBuilder<TableViewPropertyFilterCondition>(expression.FiltersByPropertyConditionsIds.Count);
            // The result follows the expression's id order, not storage order. For example, ids
            // [c3, c1] over stored conditions [c1, c2, c3] give [c3, c1]. Each id needs a linear
            // scan of that family filter's conditions.
            foreach (var filterByPropertyConditionId in expression.FiltersByPropertyConditionsIds)
            {
                var filterByPropertyCondition = filtersByPropertyConditions.FirstOrDefault(c => c.FamilyId.AsUntyped() == filterByPropertyConditionId);
                if (filterByPropertyCondition is not null)
                {
                    builder.Add(CreateFilterByPropertyCondition(filterByPropertyCondition));
                }
            }

            return builder.MoveToConstant();
        }

        private static TableViewPropertyFilterCondition CreateFilterByPropertyCondition(ITableViewFilterByPropertyCondition condition)
        {
            // The reference value keeps its type, its literal value and a formula together with
            // the nested field identifiers that formula draws on.
            var referenceValue = new ReferenceValue(condition.ReferenceValueType,
                                                    condition.ReferenceValue, 
                                                    new(condition.ReferenceValueFormula, condition.NestedFamilyFieldIdentifiers.ToConstantList()));

            return new(condition.FamilyId,
                       condition.PropertyId,
                       referenceValue, 
                       condition.ComparisonOperator);
        }

        /// <summary>
        /// Picks which table to walk. In the legacy format that is the conditions table, otherwise
        /// the expressions table. The stack and queue are shared with the caller and filled in
        /// place.
        /// </summary>
        private void PushOrderedRecursiveFilters(ITableViewFilterByFamily familyFilter,
                                                 Stack<RecursiveFilter> orderedRecursiveFilters,
                                                 Queue<FamilyId> filterIdsToCheck)
        {
            if (_workingWithLegacySingleConditionFilter)
            {
                PushOrderedRecursiveFilters(familyFilter, 
                                            _propertyFiltersConditionsByFamilyFilter, 
                                            orderedRecursiveFilters, 
                                            filterIdsToCheck);

                return;
            }

            PushOrderedRecursiveFilters(familyFilter, 
                                        _propertyFilterExpressionsByFamilyFilter, 
                                        orderedRecursiveFilters, 
                                        filterIdsToCheck);
        }

        /// <summary>
        /// Pairs a referenced-object filter with the id of the property filter that owns it. That
        /// id becomes the key in GetReferencedObjectFilters.
        /// </summary>
        private readonly record struct RecursiveFilter(FamilyId PropertyFilterId, ITableViewFilterByReferencedObject Filter);

        /// <summary>
        /// Empties the caller's stack. Filters pushed last are popped and built first. Each one is
        /// built against the dictionary filled so far, so a nested filter must be pushed after the
        /// filter that refers to it. Then it already exists when the outer one is popped.
        /// </summary>
        private ReadOnlyDictionary<FamilyId, TableViewFilter> GetReferencedObjectFilters(Stack<RecursiveFilter> orderedRecursiveFilters)
        {
            var referencedObjectFilters = new Dictionary<FamilyId, TableViewFilter>(orderedRecursiveFilters.Count);

            while (orderedRecursiveFilters.Any())
            {
                var (propertyFilterId, filter) = orderedRecursiveFilters.Pop();

                var referencedObjectFilter = new TableViewFilter(filter.FamilyId.AsUntyped(), 
                                                                 filter.Name, 
                                                                 GetFiltersByFamily(filter.FamilyId, referencedObjectFilters));

                // Dictionary.Add throws if two stacked entries share a property filter id.
                referencedObjectFilters.Add(propertyFilterId, referencedObjectFilter);
            }

            return referencedObjectFilters;
        }

        /// <summary>
        /// A composite-format string made only of the first argument's placeholder.
        /// </summary>
        private const string ExpressionForOldFilters = "{0}";
    }

    /// <summary>
    /// Reflections, filters and the sorting order are all looked up by this group's id. Inner
    /// groups come from the caller, already built. groupFiltersBuilder is a readonly ref struct
    /// passed by value, so the copy reads the same lookup dictionaries.
    /// </summary>
    private static TableViewGroup GetGroup(ITableViewGroup group,
                                           ConstantDictionary<FamilyId, int> columnOrder,
                                           ConstantList<TableViewGroup> innerGroups,
                                           ReadOnlyDictionary<InstanceId, List<ITableViewColumnReflection>> reflections,
                                           GroupFiltersBuilder groupFiltersBuilder,
                                           ReadOnlyDictionary<InstanceId, ConstantList<InstanceId>> columnsSortingOrders)
    {
        return new(group.FamilyId.AsUntyped(),
                   group.Name,
                   group.GroupUp,
                   group.InitialValueSettingMethod,
                   group.InitialCounterValue,
                   group.NumberOfEmptyRowsBeforeSubGroups,
                   group.NumberOfEmptyRowsAfterSubGroups,
                   GetReflections(reflections, 
                                  columnOrder, 
                                  group.FamilyId.AsUntyped()),
                   groupFiltersBuilder.GetFilters(group.FamilyId),
                   innerGroups,
                   GetColumnsSortingOrderOrDefault(columnsSortingOrders, group.FamilyId.AsUntyped()));
    }

    /// <summary>
    /// A group with no reflections, and so no entry in the sorting orders, gets an empty sorting
    /// order instead of a failed lookup.
    /// </summary>
    private static ConstantList<InstanceId> GetColumnsSortingOrderOrDefault(
        ReadOnlyDictionary<InstanceId, ConstantList<InstanceId>> columnsSortingOrders,
        InstanceId groupId)
    {
        return columnsSortingOrders.TryGetValue(groupId, out var columnsSortingOrder)
               ? columnsSortingOrder
               : ConstantList<InstanceId>.Empty;
    }

    /// <summary>
    /// Buckets items by the selector's key, keeping input order inside each bucket. For example,
    /// items with keys A, B, A give A → [item1, item3] and B → [item2]. Empty input yields an empty
    /// dictionary.
    /// </summary>
    private static ReadOnlyDictionary<TId, List<TValue>> GroupItems<TId, TValue>(ReadOnlyList<TValue> items, 
                                                                                 Func<TValue, TId> groupSelector)
    {
        var itemsByGroups = new Dictionary<TId, List<TValue>>();

        foreach (var group in items)
        {
            // GetOrAdd creates a bucket's list on the first item with a new key only.
            itemsByGroups.GetOrAdd(groupSelector(group), static () => new()).Add(group);
        }

        return itemsByGroups;
    }

    /// <summary>
    /// A group with no reflections yields the shared empty list.
    /// </summary>
    private static ConstantList<TableViewColumnReflection> GetReflections(ReadOnlyDictionary<InstanceId, List<ITableViewColumnReflection>> reflectionsByGroups,
                                                                           ConstantDictionary<FamilyId, int> columnOrder,
                                                                           InstanceId groupId)
    {
        if (!reflectionsByGroups.TryGetValue(groupId, out var reflections))
        {
            return ConstantList<TableViewColumnReflection>.Empty;
        }

        // Reflections follow their column's Index. A reflection whose ColumnId is not a known
        // column sorts last through int.MaxValue. So if column A has index 1, column B has index 0
        // and X is unknown, the order is B, A, X.
        return reflections.OrderBy(r => columnOrder.AsReadOnly().GetValueOrDefault(new(r.ColumnId), int.MaxValue))
                          .Select(static r => new TableViewColumnReflection(r.FamilyId.AsUntyped(),
                                                                            r.ColumnId,
                                                                            r.JoinType,
                                                                            r.SortingType,
                                                                            new(r.Mask,
                                                                                      r.FamilyFieldIdentifiers.ToConstantList(),
                                                                                      r.CounterIdentifiers.ToConstantList(),
                                                                                      r.NestedFamilyFieldIdentifiers.ToConstantList()),
                                                                            r.DefaultValueForAbsentProperties,
                                                                            r.Separator,
                                                                            new(r.PostSummationMask, 
                                                                                      r.PostSummationCounterIdentifiers.ToConstantList(), 
                                                                                      r.SummationKind)))
                          .ToConstantList();
    }
    
    /// <summary>
    /// For each group, keeps only reflections that have a sorting type and orders them by ascending
    /// SortingPriority, keeping their column ids. For example, A with priority 2, B with priority 1
    /// and C with None give [B, A]. A group whose reflections are all unsorted still gets an entry,
    /// with an empty list.
    /// </summary>
    private static ConstantDictionary<InstanceId, ConstantList<InstanceId>> ArrangeColumnsBySortingOrdersOfGroups(ReadOnlyDictionary<InstanceId, List<ITableViewColumnReflection>> reflectionsByGroups)
    {
        return reflectionsByGroups.ToConstantDictionary(static reflectionsByGroup => reflectionsByGroup.Key, 
                                                        static reflectionsByGroup => reflectionsByGroup.Value
                                                                                                       .Where(static v => v.SortingType is not SortingType.None)
                                                                                                       .OrderBy(static reflection => reflection.SortingPriority)
                                                                                                       .Select(static reflection => reflection.ColumnId)
                                                                                                       .ToConstantList());
    }
}
