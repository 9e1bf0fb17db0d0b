/*
 * Compares two table view profiles by value. Equals checks the profile's own settings and
 * templates first, then the standard group of its content control, then the whole tree of root
 * groups. The tree walk uses an explicit stack of paired groups instead of recursion.
 * AreFiltersByPropertyEqual compares property filters pairwise and defers nested referenced-object
 * filters by pushing them onto a stack supplied by the caller.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed partial class TableViewProfileComparer
{
    public bool Equals(TableViewProfile? first, TableViewProfile? second)
    {
        // Two nulls, or inputs equal under ==, return true at once; otherwise a single null means
        // unequal.
        if (first == second)
        {
            return true;
        }

        if (first is null)
        {
            return false;
        }

        if (second is null)
        {
            return false;
        }

        if (!AreProfilesEqualExceptGroups(first, second))
        {
            return false;
        }

        // The standard group is compared without its inner groups.
        if (!AreGroupsEqualExceptInnerGroups(first.ContentControl.StandardGroup, second.ContentControl.StandardGroup))
        {
            return false;
        }

        if (!AreGroupsEqual(first.RootGroups, second.RootGroups))
        {
            return false;
        }

        return true;
    }

    private static bool AreProfilesEqualExceptGroups(TableViewProfile first, TableViewProfile second)
    {
        // Columns must match in the same order.
        if (!first.Columns.SequenceEqual(second.Columns))
        {
            return false;
        }

        return first.Name == second.Name &&
            first.GlobalCounterInitialValue == second.GlobalCounterInitialValue &&
            first.HideEmptyColumnsInEditor == second.HideEmptyColumnsInEditor &&
            first.ContentControl.ControlElementsFilteringByStandard == second.ContentControl.ControlElementsFilteringByStandard &&
            first.ContentControl.ControlElementsDuplication == second.ContentControl.ControlElementsDuplication &&
            first.ExportToWordTemplate.Equals(second.ExportToWordTemplate) &&
            first.ExportToDwgTemplate.Equals(second.ExportToDwgTemplate) &&
            first.TitlePageTemplate.Equals(second.TitlePageTemplate) &&
            first.FirstPageTemplate.Equals(second.FirstPageTemplate) &&
            first.SubsequentPagesTemplate.Equals(second.SubsequentPagesTemplate);
    }

    private static bool AreGroupsEqual(ConstantList<TableViewGroup> firstGroups, ConstantList<TableViewGroup> secondGroups)
    {
        // Counts must match before pushing, because PushTuplesToStack indexes the second list by
        // the first list's positions.
        if (firstGroups.Count != secondGroups.Count)
        {
            return false;
        }

        Stack<(TableViewGroup, TableViewGroup)> groupStack = new Stack<(TableViewGroup, TableViewGroup)>();
        PushTuplesToStack(groupStack, firstGroups, secondGroups);
        // Depth-first walk: siblings are pushed in order and popped last first. Example: root
        // lists [a0, a1] and [b0, b1] push (a0,b0) and then (a1,b1), so a1 is compared with b1
        // first; any mismatch ends the walk with false.
        while (groupStack.Count > 0)
        {
            var groupTuple = groupStack.Pop();
            if (!AreGroupsEqualExceptInnerGroups(groupTuple.Item1, groupTuple.Item2))
            {
                return false;
            }

            // Inner group counts are checked before their pairs are pushed, for the same reason as
            // the root counts.
            if (groupTuple.Item1.InnerGroups.Count != groupTuple.Item2.InnerGroups.Count)
            {
                return false;
            }

            PushTuplesToStack(groupStack, groupTuple.Item1.InnerGroups, groupTuple.Item2.InnerGroups);
        }

        return true;
    }

    private static void PushTuplesToStack(Stack<(TableViewGroup, TableViewGroup)> tupleStack, ConstantList<TableViewGroup> first, ConstantList<TableViewGroup> second)
    {
        // Pairs elements by index; the caller guarantees that both lists have the same count.
        for (int i = 0; i < first.Count; ++i)
        {
            tupleStack.Push((first[i], second[i]));
        }
    }

    private static bool AreFiltersByPropertyEqual(ConstantList<FilterByProperty> first, ConstantList<FilterByProperty> second, Stack<(TableViewFilter, TableViewFilter)> filtersStack)
    {
        var count = first.Count;
        if (count != second.Count)
        {
            return false;
        }
        for (int i = 0; i < count; ++i)
        {
            if (first[i].FieldId != second[i].FieldId)
            {
                return false;
            }

            // The expression id is compared first, then the expression itself.
            if (first[i].Expression.ExpressionId != second[i].Expression.ExpressionId ||
                !first[i].Expression.Equals(second[i].Expression))
            {
                return false;
            }

            // If neither entry has a referenced-object filter, the entry is equal; if only one has
            // one, the entries are unequal. If both have one, the pair is pushed for the caller to
            // compare later, so true here covers only the direct fields.
            if (!first[i].FilterByReferencedObject.HasValue && !second[i].FilterByReferencedObject.HasValue)
            {
                continue;
            }

            if (!first[i].FilterByReferencedObject.HasValue || !second[i].FilterByReferencedObject.HasValue)
            {
                return false;
            }

            filtersStack.Push((first[i].FilterByReferencedObject.Value, second[i].FilterByReferencedObject.Value));
        }

        return true;
    }
}
