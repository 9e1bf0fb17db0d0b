/*
 * For each view in a graph of views mapped to their clip source views, finds which direct sources
 * lead back to that view. Only views with at least one such source appear in the result. Example:
 * with A→{B}, B→{C}, C→{A} and D→{A}, the result is A→{B}, B→{C} and C→{A}. D is left out because
 * nothing reachable from A returns to D.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

static class ViewClipReferenceCycleFinder
{
    public static ConstantDictionary<ViewId, ConstantSet<ViewId>> FindCyclicSourceViews(
        ConstantDictionary<ViewId, ConstantSet<ViewId>> sourceViewsByView)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceViewsByView.IsValid);

        var result = ConstantDictionary.CreateBuilder<ViewId, ConstantSet<ViewId>>(0);

        foreach (var (viewId, sourceViewIds) in sourceViewsByView)
        {
            var cyclicSourceViewIds = ConstantSet.CreateBuilder<ViewId>(0);

            foreach (var sourceViewId in sourceViewIds)
            {
                // Runs one fresh search per source, so the total cost grows with the number of
                // edges times the size of the graph.
                if (CanReach(sourceViewsByView, sourceViewId, viewId))
                {
                    cyclicSourceViewIds.Add(sourceViewId);
                }
            }

            if (cyclicSourceViewIds.Count > 0)
            {
                result.Add(viewId, cyclicSourceViewIds.MoveToConstant());
            }
        }

        return result.MoveToConstant();
    }

    static bool CanReach(
        ConstantDictionary<ViewId, ConstantSet<ViewId>> sourceViewsByView,
        ViewId fromViewId, ViewId targetViewId)
    {
        var stack = new Stack<ViewId>();
        var visited = new HashSet<ViewId>();
        stack.Push(fromViewId);

        while (stack.Count > 0)
        {
            var current = stack.Pop();

            // The target is checked before the visited set, so a view that lists itself as a
            // source counts as cyclic at once.
            if (current.Equals(targetViewId))
            {
                return true;
            }

            // Skips nodes already expanded, so the search ends on cycles that do not pass through
            // the target.
            if (!visited.Add(current))
            {
                continue;
            }

            // Ids with no key in the map are treated as having no sources.
            if (sourceViewsByView.TryGetValue(current, out var sourceViewIds))
            {
                foreach (var sourceViewId in sourceViewIds)
                {
                    stack.Push(sourceViewId);
                }
            }
        }

        return false;
    }
}
