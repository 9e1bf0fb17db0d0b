/*
 * Decides whether two table view groups match, leaving their inner groups aside. The group check
 * compares the plain settings and ordered lists, then passes the filter lists to AreFiltersEqual.
 * That method walks filter pairs with an explicit stack instead of recursion. It shares the stack
 * with AreFiltersByPropertyEqual, and any mismatch ends the walk with false.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed partial class TableViewProfileComparer
{
    /// <summary>
    /// Compares a group's own settings, column reflections, sorting order and filters (nested
    /// filters included), but not its inner groups; two missing groups are equal.
    /// </summary>
    private static bool AreGroupsEqualExceptInnerGroups(TableViewGroup? first, TableViewGroup? second)
    {
        if (first is null || second is null)
        {
            // If exactly one side is null the groups differ; if both are null they are equal.
            return first is null && second is null;
        }

        return first.Id == second.Id &&
               first.Name == second.Name &&
               first.GroupUp == second.GroupUp &&
               first.InitialValueSettingMethod == second.InitialValueSettingMethod &&
               first.InitialCounterValue == second.InitialCounterValue &&
               first.NumberOfEmptyRowsBeforeSubGroups == second.NumberOfEmptyRowsBeforeSubGroups &&
               first.NumberOfEmptyRowsAfterSubGroups == second.NumberOfEmptyRowsAfterSubGroups &&
               first.Reflections.SequenceEqual(second.Reflections) &&
               first.ColumnsSortingOrder.SequenceEqual(second.ColumnsSortingOrder) &&
               AreFiltersEqual(first.Filters, second.Filters);
    }

    /// <summary>
    /// Pairs filters by position, as the groups are paired; the filters on referenced objects that
    /// the property filters hold are compared through the same stack.
    /// </summary>
    private static bool AreFiltersEqual(ConstantList<TableViewFilter> firstFilters, ConstantList<TableViewFilter> secondFilters)
    {
        // Lists of different lengths cannot pair up by index, so they fail before any pair is
        // pushed.
        if (firstFilters.Count != secondFilters.Count)
        {
            return false;
        }

        var filtersStack = new Stack<(TableViewFilter, TableViewFilter)>();
        // Pairs are popped in reverse order, which does not change the result because every pair
        // must match.
        for (var i = 0; i < firstFilters.Count; ++i)
        {
            filtersStack.Push((firstFilters[i], secondFilters[i]));
        }

        while (filtersStack.Count > 0)
        {
            var (first, second) = filtersStack.Pop();
            // The FiltersByFamily count check must come first, or indexing the second list by i
            // below could go out of range.
            if (first.FamilyIdOfFilter != second.FamilyIdOfFilter || first.Name != second.Name ||
                first.FiltersByFamily.Count != second.FiltersByFamily.Count)
            {
                return false;
            }

            for (var i = 0; i < first.FiltersByFamily.Count; ++i)
            {
                var firstFamilyFilter = first.FiltersByFamily[i];
                var secondFamilyFilter = second.FiltersByFamily[i];
                if (firstFamilyFilter.FamilyIdOfFamilyFilter != secondFamilyFilter.FamilyIdOfFamilyFilter ||
                    firstFamilyFilter.FacadeId != secondFamilyFilter.FacadeId ||
                    firstFamilyFilter.Condition != secondFamilyFilter.Condition ||
                    !firstFamilyFilter.FamilyLocation.Equals(secondFamilyFilter.FamilyLocation) ||
                    firstFamilyFilter.AbsenceFamilyLocation != secondFamilyFilter.AbsenceFamilyLocation ||
                    !AreFiltersByPropertyEqual(firstFamilyFilter.FiltersByProperty, secondFamilyFilter.FiltersByProperty, filtersStack))
                {
                    return false;
                }
            }
        }

        // Reached only when the stack is empty and every pair matched; two empty lists also give
        // true.
        return true;
    }
}
