/*
 * Splits instances into the groups of a table view profile: each leaf group receives the instances
 * passing its own filters, or all instances if it has none, and each group with inner groups
 * receives the instances gathered from its inner groups' results. The group tree is walked with an
 * explicit stack in post-order, so inner groups are always stored before their parent asks for
 * them. The standard group is included only when one is set and filtering by standard is enabled.
 */
using Eldeza.Core.Container.Attributes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ObjectWithEveryFamily.Filtering;
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Предоставляет функциональность применения фильтров профиля таблицы документа.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewProfileFiltersApplier : IConcurrentTableViewProfileFiltersApplier {
    private readonly IConcurrentInstanceWithEveryFamilyFilter<TableViewPropertyFilterCondition, FamilyId> _filter;

    public ConcurrentTableViewProfileFiltersApplier(
        IConcurrentInstanceWithEveryFamilyFilter<TableViewPropertyFilterCondition, FamilyId> filter) {
        Guard.ThrowIf.Argument.IsNull(filter);
            
        _filter = filter;
    }

    /// <inheritdoc />.
    public InstancesInGroups Apply(
            InstancesCollection instances,
            TableViewProfile profile,
            CancellationToken cancellationToken) {
        Guard.ThrowIf.Argument.IsNull(instances);
        Guard.ThrowIf.Argument.IsNull(profile);
            
        cancellationToken.ThrowIfCancellationRequested();
            
        var filteredInstancesBuilder = ConstantDictionary.CreateBuilder<InstanceId, InstancesCollection>(0);
            
        // A group enters this set on its first visit, when its inner groups are pushed; meeting it
        // again on top of the stack means all of them are done. Example: root R with L1, L2: R
        // pushes L1 and L2, L2 and L1 are stored and popped, then R is seen again and aggregates
        // both.
        var visitedGroupIds = new HashSet<InstanceId>();

        var groups = new Stack<TableViewGroup>();
        groups.PushRange(profile.RootGroups);

        if (profile.ContentControl.StandardGroup != null && profile.ContentControl.ControlElementsFilteringByStandard) {
            // Pushed last, the standard group is processed before the root groups.
            groups.Push(profile.ContentControl.StandardGroup);
        }

        while (groups.TryPeek(out var group)) {
            cancellationToken.ThrowIfCancellationRequested();

            var groupFilters = group.Filters;
            // Leaf groups never enter the visited set; they are handled and popped on first sight.
            if (group.InnerGroups.IsEmpty) {
                var filteredInstances
                    = groupFilters.Any()
                        ? instances.Filter((instance, id) => _filter
                            .DoesMatchInstanceFilters(instance, groupFilters, id.DataObjectId.GeneratedId))
                        : instances;
                    
                filteredInstancesBuilder.Add(group.Id, filteredInstances);

                groups.Pop();
                continue;
            }

            // A group with inner groups must not carry filters of its own, since its result comes
            // only from its inner groups.
            Guard.ThrowIf.Invariant.Failed(
                groupFilters.IsEmpty,
                $"group can have either filters or nested groups");

            if (visitedGroupIds.Add(group.Id)) {
                groups.PushRange(group.InnerGroups);
            } else {
                var aggregatedInstances
                    = AggregateInstancesFromInnerGroups(group.InnerGroups, filteredInstancesBuilder);

                filteredInstancesBuilder.Add(group.Id, aggregatedInstances);
                groups.Pop();
            }
        }
            
        return new InstancesInGroups(filteredInstancesBuilder.MoveToConstant());
    }
        
    private static InstancesCollection AggregateInstancesFromInnerGroups(
        ReadOnlyList<TableViewGroup> innerGroups,
        ConstantDictionary<InstanceId, InstancesCollection>.Builder filteredInstances) {
        var aggregatedInstancesBuilder = new InstancesCollectionBuilder(0);
        foreach (var innerGroup in innerGroups) {
            aggregatedInstancesBuilder.TryAddRange(filteredInstances[innerGroup.Id]);
        }
            
        return aggregatedInstancesBuilder.MoveToInstancesCollection();
    }
}
