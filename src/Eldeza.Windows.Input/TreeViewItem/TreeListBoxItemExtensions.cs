/*
 * Finds the chain of child indices that leads from a list of roots to a given item, using a
 * depth-first search with an explicit stack rather than recursion. Items are matched by reference,
 * and only RepresentedChildrenItems is searched, so an item hidden by a filter is not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public static class TreeListBoxItemExtensions
    {
        public static IReadOnlyList<int> FindIndicesPath(this IReadOnlyList<ITreeListBoxItem> roots, ITreeListBoxItem item)
        {
            Guard.ThrowIf.Argument.IsNull(roots, nameof(roots));
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            var treeListBoxItems = new Stack<(ITreeListBoxItem TreeListBoxItem, int Deep, int Index)>();
            for (var i = 0; i < roots.Count; i++)
            {
                // Roots are pushed in order, so the last root is popped first and siblings are
                // searched in reverse order.
                treeListBoxItems.Push((roots[i], 0, i));
            }

            var stack = new List<int>();
            while (treeListBoxItems.Count > 0)
            {
                var (current, deep, index) = treeListBoxItems.Pop();
                // Shortens or lengthens the path to this depth: with [1,0,2] at depth 2, popping a
                // depth-1 item with index 3 gives [1,3].
                ResizeList(stack, deep + 1);
                stack[deep] = index;

                if (current == item)
                {
                    // Returns the working list itself; [1,0,2] means roots[1], then its child 0,
                    // then that child's child 2.
                    return stack;
                }

                var children = current.RepresentedChildrenItems.ToList();
                for (var i = 0; i < children.Count; i++)
                {
                    treeListBoxItems.Push((children[i], deep + 1, i));
                }
            }

            // An empty array means the item was not found.
            return Array.Empty<int>();

            static void ResizeList(List<int> list, int newSize)
            {
                var changeCollectionSize = newSize - list.Count;
                for (var i = 0; i < changeCollectionSize; i++)
                {
                    list.Add(0);
                }

                if (changeCollectionSize < 0)
                {
                    list.RemoveRange(list.Count + changeCollectionSize, -changeCollectionSize);
                }
            }
        }
    }
}
