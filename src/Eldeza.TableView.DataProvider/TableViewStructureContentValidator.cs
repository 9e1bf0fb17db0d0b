/*
 * Flags leaf groups of a table-view tree with validation marks. Duplication marks an instance id
 * that appears in more than one leaf, and UnnecessaryElements marks a leaf holding an instance
 * absent from a control collection. Both checks walk leaves through
 * TableViewTreeTraverser.TraverseLeafsOfTableViewTree, OR their flag into each node's
 * ValidationStatus without clearing earlier flags, and return whether anything was flagged. The
 * class has no fields, so every call works only on its arguments.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.TableView.DataProvider
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class TableViewStructureContentValidator
        : ITableViewStructureContentValidator
    {
        /// <summary>
        /// Example: id X sits in leaves L1, L2 and L3, in walk order. L1 is stored, L2 flags L2 and
        /// L1, L3 flags L3 and L1 again, and true is returned.
        /// </summary>
        public bool MarkLeafGroupsIfHaveDuplication(TableViewTreeStructure tableViewTreeStructure)
        {
            Guard.ThrowIf.Argument.IsNull(tableViewTreeStructure);

            bool anyDuplicationFound = false;
            // The capacity is only a size hint, summed from the first level below Root; deeper
            // groups are not counted, and the dictionary grows as needed.
            Dictionary<InstanceId, IGroupOfInstancesNodeWithInnerGroups> firstFoundNodes
                = new(GetInstanceCountWithoutDuplicationDetermining(tableViewTreeStructure));

            TableViewTreeTraverser.TraverseLeafsOfTableViewTree(tableViewTreeStructure,
                node =>
                {
                    foreach (InstanceId instanceId in node.Instances.Keys)
                    {
                        if (!firstFoundNodes.TryGetValue(instanceId, out var firstFoundNode))
                            firstFoundNodes.Add(instanceId, node);

                        else
                        {
                            node.ValidationStatus |= RowFieldValidationStatus.Duplication;
                            firstFoundNode.ValidationStatus |= RowFieldValidationStatus.Duplication;
                            anyDuplicationFound = true;
                        }
                    }
                });

            return anyDuplicationFound;
        }

        /// <summary>
        /// A leaf is flagged when any of its instance keys is missing from controlGroup.Instances.
        /// </summary>
        public bool MarkLeafGroupsIfHaveUnnecessaryInstances(TableViewTreeStructure tableViewTreeStructure,
            InstancesCollection controlGroup)
        {
            Guard.ThrowIf.Argument.IsNull(controlGroup);
            Guard.ThrowIf.Argument.IsNull(tableViewTreeStructure);

            bool anyUnnecessaryInstanceFound = false;

            TableViewTreeTraverser.TraverseLeafsOfTableViewTree(tableViewTreeStructure,
                node =>
                {
                    bool somethingWasChanged = node.Instances.Instances.Any(
                        instance => !controlGroup.Instances.ContainsKey(instance.Key));

                    // ORing None leaves the status unchanged, so an earlier flag is kept; a leaf
                    // with no instances is never flagged.
                    node.ValidationStatus |= somethingWasChanged
                        ? RowFieldValidationStatus.UnnecessaryElements
                        : RowFieldValidationStatus.None;

                    anyUnnecessaryInstanceFound |= somethingWasChanged;
                });

            return anyUnnecessaryInstanceFound;
        }

        /// <summary>
        /// Example: Root's inner groups hold groups of 3, 2 and 4 instances, which gives 9.
        /// </summary>
        private static int GetInstanceCountWithoutDuplicationDetermining(TableViewTreeStructure tableViewTreeStructure)
        {
            return tableViewTreeStructure.Root.InnerGroups.AsEnumerable()
                .Aggregate(0, (instanceCount, group) =>
                {
                    return instanceCount + GetInstanceCountOfGroupedInstanceNode(group);
                });
        }

        private static int GetInstanceCountOfGroupedInstanceNode(GroupedInstancesNode groupedInstancesNode)
        {
            return groupedInstancesNode.GroupsOfInstances.AsEnumerable()
                .Aggregate(0, (instanceCount, group) =>
                {
                    return instanceCount + group.Instances.Count;
                });
        }
    }
}
