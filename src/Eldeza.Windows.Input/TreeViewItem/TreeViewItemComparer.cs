/*
 * Orders tree items by Name.Text with natural, case-insensitive sorting, so "item2" comes before
 * "Item10".
 */
using System;
using System.Collections.Generic;
using NaturalSort.Extension;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public sealed class TreeViewItemComparer<T> : Comparer<T> where T : TreeViewItem
    {
        private readonly NaturalSortComparer _naturalSortComparer = new NaturalSortComparer(StringComparison.OrdinalIgnoreCase);

        public override int Compare(T? x, T? y)
        {
            return _naturalSortComparer.Compare(x?.Name.Text, y?.Name.Text);
        }
    }
}
