/*
 * Walks a table-view tree using explicit stacks instead of recursion; its group nodes hold lists
 * of GroupedInstancesNode, each listing further group nodes. The pre-order walks pass each group
 * node to a callback in depth-first order. Before a node, they call the empty-row callback as many
 * times as the spacing counts of the GroupedInstancesNode levels ask for; where several gaps meet,
 * the largest wins rather than their sum. The leaf walk hands only childless group nodes to its
 * callback. Children are pushed last to first so they pop first to last.
 */
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;

namespace Eldeza.TableView.DataProvider
{
    public static class TableViewTreeTraverser
    {
        /// <summary>
        /// Handles all of Root's descendants with target before any of MissingDataRoot's with
        /// targetOfMissingData; neither root is passed to nodeHandler itself.
        /// </summary>
        public static void TraversePreOrdering<TTarget>(TableViewTreeStructure tree, TTarget target,
            TTarget targetOfMissingData,
            Action<TTarget, IGroupOfInstancesNode> nodeHandler, Action<TTarget> emptyRowHandler) where TTarget : class
        {
            Guard.ThrowIf.Argument.IsNull(target);
            Guard.ThrowIf.Argument.IsNull(targetOfMissingData);
            Guard.ThrowIf.Argument.IsNull(emptyRowHandler);

            Guard.ThrowIf.Argument.IsNull(tree);
            Guard.ThrowIf.Argument.IsNull(nodeHandler);

            TraversePreOrdering(tree.Root.InnerGroups, node => nodeHandler(target, node),
                () => emptyRowHandler(target));

            TraversePreOrdering(tree.MissingDataRoot.InnerGroups, node => nodeHandler(targetOfMissingData, node),
                () => emptyRowHandler(targetOfMissingData));
        }

        /// <summary>
        /// Same walk over Root only; MissingDataRoot is skipped.
        /// </summary>
        public static void TraverseRootPreOrdering(TableViewTreeStructure tree, Action<IGroupOfInstancesNode> nodeHandler, Action emptyRowHandler)
        {
            Guard.ThrowIf.Argument.IsNull(tree);
            Guard.ThrowIf.Argument.IsNull(nodeHandler);
            Guard.ThrowIf.Argument.IsNull(emptyRowHandler);

            TraversePreOrdering(tree.Root.InnerGroups, nodeHandler, emptyRowHandler);
        }

        /// <summary>
        /// Starts at Root itself, so a Root without inner groups is the one leaf; MissingDataRoot
        /// is not visited. A node whose InnerGroups entries all have empty GroupsOfInstances is
        /// neither a leaf nor a parent, and it never reaches the handler.
        /// </summary>
        internal static void TraverseLeafsOfTableViewTree(
           TableViewTreeStructure tree, Action<IGroupOfInstancesNodeWithInnerGroups> nodeHandler)
        {
            Guard.ThrowIf.Argument.IsNull(tree);
            Guard.ThrowIf.Argument.IsNull(nodeHandler);

            Stack<IGroupOfInstancesNodeWithInnerGroups> stack = new();
            stack.Push(tree.Root);

            while (stack.TryPop(out var node))
            {
                // The node is leaf if it has not any inner groups
                if (node.InnerGroups.IsEmpty)
                {
                    nodeHandler(node);
                }

                PushReversed(stack, node.InnerGroups);
            }
        }

        /// <summary>
        /// Example: one GroupedInstancesNode with 1 row before and 2 after holds A and B, and A has
        /// child C under a GroupedInstancesNode whose after count is 3. The output is A, one empty
        /// row, C, three empty rows (the max of 2 and 3), then B.
        /// </summary>
        private static void TraversePreOrdering(
            ReadOnlyList<GroupedInstancesNode> groupedInstancesNodes,
            Action<IGroupOfInstancesNode> nodeHandler, Action emptyRowHandler)
        {
            Stack<NodeWithSeparator> stack = new();
            PushReversed(stack, groupedInstancesNodes, 0);

            while (stack.TryPop(out var nodeWithSeparator))
            {
                for (int i = 0; i < nodeWithSeparator.SeparatorBeforeNode; i++)
                    emptyRowHandler();

                var node = nodeWithSeparator.Node;

                nodeHandler(node);

                PushReversed(stack, node.InnerGroups, nodeWithSeparator.SeparatorBeforeInnerNodes);
            }
        }

        /// <summary>
        /// After the loop, the top entry is the first group of the first list, which is the next to
        /// be popped, so it gets at least separatorBeforeFirstRow empty rows.
        /// </summary>
        private static void PushReversed(
            Stack<NodeWithSeparator> stack,
            ReadOnlyList<GroupedInstancesNode> multiGroupNodes, uint separatorBeforeFirstRow)
        {
            int startRowCount = stack.Count;

            for (int i = multiGroupNodes.Count - 1; i >= 0; i--)
            {
                var node = multiGroupNodes[i];
                PushReversed(stack,
                    node.NumberOfEmptyRowsBeforeSubGroups,
                    node.NumberOfEmptyRowsAfterSubGroups,
                    node.GroupsOfInstances);
            }

            // True when at least one node was pushed; otherwise Peek would touch an entry from an
            // outer level or throw on an empty stack.
            bool moreThenOneRowWasAdded = stack.Count > startRowCount;

            if (moreThenOneRowWasAdded)
                stack.Peek().EnsureSeparator(separatorBeforeFirstRow);
        }

        /// <summary>
        /// Before each push, the top entry is whatever pops right after this node's subtree, either
        /// a sibling or a node from an outer level, so the after count becomes its leading gap. The
        /// last node of a walk has no follower, and its trailing rows are not emitted.
        /// </summary>
        private static void PushReversed(Stack<NodeWithSeparator> stack,
            uint separatorBeforeInnerNodes, uint separatorAfterInnerNodes,
            ReadOnlyList<IGroupOfInstancesNodeWithInnerGroups> groupOfInstancesNodes)
        {
            for (int i = groupOfInstancesNodes.Count - 1; i >= 0; i--)
            {
                if (stack.TryPeek(out var nodeWithSeparator))
                    nodeWithSeparator.EnsureSeparator(separatorAfterInnerNodes);

                stack.Push(new NodeWithSeparator(groupOfInstancesNodes[i], separatorBeforeInnerNodes));
            }
        }

        private static void PushReversed(
           Stack<IGroupOfInstancesNodeWithInnerGroups> stack,
           ReadOnlyList<GroupedInstancesNode> groupedInstancesNodes)
        {
            for (int i = groupedInstancesNodes.Count - 1; i >= 0; i--)
            {
                var node = groupedInstancesNodes[i];
                PushReversed(stack, node.GroupsOfInstances);
            }
        }

        private static void PushReversed(
           Stack<IGroupOfInstancesNodeWithInnerGroups> stack,
           ReadOnlyList<IGroupOfInstancesNodeWithInnerGroups> groupOfInstancesNodes)
        {
            for (int i = groupOfInstancesNodes.Count - 1; i >= 0; i--)
                stack.Push(groupOfInstancesNodes[i]);
        }

        /// <summary>
        /// Must remain a class: entries are changed through Peek and TryPeek after being pushed,
        /// and a struct would change only a copy.
        /// </summary>
        private sealed class NodeWithSeparator
        {
            public NodeWithSeparator(IGroupOfInstancesNodeWithInnerGroups node, uint separatorBeforeInnerNodes)
            {
                Guard.ThrowIf.Argument.IsNull(node);
                Node = node;
                SeparatorBeforeInnerNodes = separatorBeforeInnerNodes;
                SeparatorBeforeNode = 0;
            }

            public IGroupOfInstancesNodeWithInnerGroups Node { get; }
            public uint SeparatorBeforeInnerNodes { get; }
            public uint SeparatorBeforeNode { get; private set; }

            public void EnsureSeparator(uint separator)
            {
                SeparatorBeforeNode = Math.Max(SeparatorBeforeNode, separator);
            }
        }
    }
}
