/*
 * Turns the profile's flat lists of groups and filters into nested immutable structures. Groups
 * are bucketed by parent id and the roots are found. Each level is then built recursively in index
 * order, with the content-control group cut out at every level. Filters are resolved through a ref
 * struct that holds lookup tables. A breadth-first walk collects the referenced-object filters
 * behind a filter, and these are resolved first. The family and property filters are then built
 * with them at hand, from legacy single conditions or from stored expressions.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.ProfileDataBuilding;

internal sealed partial class ConcurrentTableViewProfileBuilder
{
    /// <summary>
    /// The root groups (those whose parent is no group of the profile), each with its inner groups,
    /// in the order of their indices; the content-control group and the groups under it are left out.
    /// </summary>
    private static ConstantList<TableViewGroup> GetGroupsExceptContentControl(ReadOnlyList<ITableViewGroup> groups,
                                                                              InstanceId contentControlGroup,
                                                                              ReadOnlyDictionary<InstanceId, List<ITableViewColumnReflection>> reflectionsByGroups,
                                                                              ReadOnlyDictionary<InstanceId, ConstantList<InstanceId>> columnsSortingOrders,
                                                                              ConstantDictionary<FamilyId, int> columnOrder,
                                                                              GroupFiltersBuilder groupFiltersBuilder)
    {
        // Children are later found by their parent's id at each level instead of by scanning the
        // whole list.
        var groupsByParents = GroupItems(groups, static g => g.ParentGroupId);
        // Ids of every profile group; a group whose parent id is not among them counts as a root,
        // whatever that parent is.
        var groupIds = new HashSet<InstanceId>(groups.Count);
        foreach (var group in groups)
        {
            groupIds.Add(group.FamilyId.AsUntyped());
        }

        var rootGroups = new List<ITableViewGroup>();
        foreach (var group in groups)
        {
            // Example: A has a parent outside the profile, B and C sit under A, D sits under C,
            // and C is the content-control group. Only A is a root. C is dropped when A's children
            // are built, so D, reachable only through C, never appears.
            if (!groupIds.Contains(group.ParentGroupId) && group.FamilyId.AsUntyped() != contentControlGroup)
            {
                rootGroups.Add(group);
            }
        }

        return GetGroupsWithInnerGroups(rootGroups, contentControlGroup, groupsByParents, reflectionsByGroups, columnsSortingOrders, columnOrder, groupFiltersBuilder);
    }

    private static ConstantList<TableViewGroup> GetGroupsWithInnerGroups(IEnumerable<ITableViewGroup> groups,
                                                                         InstanceId contentControlGroup,
                                                                         ReadOnlyDictionary<InstanceId, List<ITableViewGroup>> groupsByParents,
                                                                         ReadOnlyDictionary<InstanceId, List<ITableViewColumnReflection>> reflectionsByGroups,
                                                                         ReadOnlyDictionary<InstanceId, ConstantList<InstanceId>> columnsSortingOrders,
                                                                         ConstantDictionary<FamilyId, int> columnOrder,
                                                                         GroupFiltersBuilder groupFiltersBuilder)
    {
        var builder = ConstantList.CreateBuilder<TableViewGroup>();
        // Siblings are ordered by Index at each level; OrderBy is stable, so equal indices keep
        // their input order.
        foreach (var group in groups.OrderBy(static g => g.Index))
        {
            // Children are built first, depth first, so each group's record gets its finished
            // inner groups; the content-control group is filtered out again here because it can be
            // a child at any level.
            var innerGroups = groupsByParents.TryGetValue(group.FamilyId.AsUntyped(), out var children)
                              ? GetGroupsWithInnerGroups(children.Where(g => g.FamilyId.AsUntyped() != contentControlGroup),
                                                         contentControlGroup,
                                                         groupsByParents,
                                                         reflectionsByGroups,
                                                         columnsSortingOrders,
                                                         columnOrder,
                                                         groupFiltersBuilder)
                              : ConstantList<TableViewGroup>.Empty;

            builder.Add(GetGroup(group, columnOrder, innerGroups, reflectionsByGroups, groupFiltersBuilder, columnsSortingOrders));
        }

        return builder.MoveToConstant();
    }

    private readonly ref partial struct GroupFiltersBuilder
    {
        /// <summary>
        /// The group's filters in the order of their indices.
        /// </summary>
        public ConstantList<TableViewFilter> GetFilters(FamilyId groupId)
        {
            // A group with no filters gets the empty list rather than a failure.
            if (!_filtersByGroups.TryGetValue(groupId, out var filters))
            {
                return ConstantList<TableViewFilter>.Empty;
            }

            var builder = ConstantList.CreateBuilder<TableViewFilter>(filters.Count);
            foreach (var filter in filters.OrderBy(static f => f.Index))
            {
                builder.Add(GetFilter(filter));
            }

            return builder.MoveToConstant();
        }

        private TableViewFilter GetFilter(ITableViewFilter filter)
        {
            // Holds the property-filter-to-referenced-filter links found by the walk; popping it
            // gives the deepest links first.
            var orderedRecursiveFilters = new Stack<RecursiveFilter>();
            var filterIdsToCheck = new Queue<FamilyId>();
            // The walk starts at the filter itself and then visits each referenced-object filter
            // found under it.
            filterIdsToCheck.Enqueue(filter.FamilyId);

            // Filters are walked level by level, so the referenced-object filters nested deeper
            // are pushed after the ones that hold them.
            while (filterIdsToCheck.TryDequeue(out var filterId))
            {
                // An id with no family filters adds nothing, and the walk goes on with the next
                // queued id.
                if (!_familyFiltersByFilter.TryGetValue(filterId, out var familyFilters))
                {
                    continue;
                }

                foreach (var familyFilter in familyFilters)
                {
                    PushOrderedRecursiveFilters(familyFilter, orderedRecursiveFilters, filterIdsToCheck);
                }
            }

            // Referenced-object filters are resolved before the family filters are built, so
            // property filters can be given theirs by family id.
            var referencedObjectFilters = GetReferencedObjectFilters(orderedRecursiveFilters);

            return new(filter.FamilyId.AsUntyped(),
                       filter.Name,
                       GetFiltersByFamily(filter.FamilyId, referencedObjectFilters));
        }

        /// <summary>
        /// Pushes a link for each property filter of the family filter that points at a
        /// referenced-object filter, and queues that filter so its own family filters are walked
        /// next; a family filter absent from the given table adds nothing.
        /// </summary>
        private void PushOrderedRecursiveFilters<TPropertyFilter>(ITableViewFilterByFamily familyFilter,
                                                                  ReadOnlyDictionary<FamilyId, List<TPropertyFilter>> propertyFiltersByFamilyFilter,
                                                                  Stack<RecursiveFilter> orderedRecursiveFilters,
                                                                  Queue<FamilyId> filterIdsToCheck)
            where TPropertyFilter : IFamilyFacadeBase
        {
            if (!propertyFiltersByFamilyFilter.TryGetValue(familyFilter.FamilyId, out var propertyFilters))
            {
                return;
            }

            foreach (var propertyFilter in propertyFilters)
            {
                if (_referencedObjectFiltersByPropertyFilter.TryGetValue(propertyFilter.FamilyId, out var referencedObjectFilter))
                {
                    orderedRecursiveFilters.Push(new(propertyFilter.FamilyId, referencedObjectFilter));
                    filterIdsToCheck.Enqueue(referencedObjectFilter.FamilyId);
                }
            }
        }

        /// <summary>
        /// The family filters of a filter in the order of their indices, each with its property
        /// filters.
        /// </summary>
        private ConstantList<FilterByFamily> GetFiltersByFamily(FamilyId filterId,
                                                                ReadOnlyDictionary<FamilyId, TableViewFilter> referencedObjectFilters)
        {
            // A filter with no family filters yields an empty list.
            if (!_familyFiltersByFilter.TryGetValue(filterId, out var familyFilters))
            {
                return ConstantList<FilterByFamily>.Empty;
            }

            var builder = ConstantList.CreateBuilder<FilterByFamily>(familyFilters.Count);
            // Family filters are ordered by Index; each keeps its selected facade, condition,
            // location with level, and absence location as stored.
            foreach (var familyFilter in familyFilters.OrderBy(static f => f.Index))
            {
                builder.Add(new(familyFilter.FamilyId.AsUntyped(),
                                familyFilter.SelectedFamilyFacadeId,
                                GetFiltersByProperty(familyFilter.FamilyId, referencedObjectFilters),
                                familyFilter.FamilyCondition,
                                new(familyFilter.FamilyLocation, familyFilter.FamilyLocationLevel),
                                familyFilter.AbsenceFamilyLocation));
            }

            return builder.MoveToConstant();
        }

        /// <summary>
        /// In the older layout each stored condition is a property filter of its own, whose
        /// expression holds only that condition.
        /// </summary>
        private ConstantList<FilterByProperty> GetFiltersByProperty(FamilyId familyFilterId,
                                                                    ReadOnlyDictionary<FamilyId, TableViewFilter> referencedObjectFilters)
        {
            var builder = ConstantList.CreateBuilder<FilterByProperty>();

            // The flag picks a single source per call: the legacy branch returns early, so stored
            // expressions are then never read.
            if (_workingWithLegacySingleConditionFilter)
            {
                if (_propertyFiltersConditionsByFamilyFilter.TryGetValue(familyFilterId, out var conditions))
                {
                    foreach (var condition in conditions)
                    {
                        // Each legacy condition becomes its own expression from the fixed
                        // ExpressionForOldFilters with a one-item condition list, so three
                        // conditions give three property filters.
                        var expression = new TableViewPropertyFilterExpression(condition.FamilyId,
                                                                               ExpressionForOldFilters,
                                                                               ConstantList.Create(CreateFilterByPropertyCondition(condition)));

                        // The referenced-object filter is looked up by the condition's family id;
                        // without a match the property filter carries None.
                        builder.Add(new(condition.PropertyId,
                                        expression,
                                        referencedObjectFilters.TryGetValue(condition.FamilyId, out var referencedObjectFilter)
                                        ? referencedObjectFilter
                                        : Optional<TableViewFilter>.None));
                    }
                }

                return builder.MoveToConstant();
            }

            // Expressions are taken in stored order, not sorted by index, one property filter
            // each; a family filter without an entry yields an empty list.
            if (_propertyFilterExpressionsByFamilyFilter.TryGetValue(familyFilterId, out var expressions))
            {
                foreach (var expression in expressions)
                {
                    builder.Add(GetFilterByProperty(expression, referencedObjectFilters));
                }
            }

            return builder.MoveToConstant();
        }
    }
}
