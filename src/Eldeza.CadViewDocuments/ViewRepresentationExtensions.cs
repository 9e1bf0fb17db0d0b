/*
 * Tests a predicate on a representation and on all visible nested representations below composed
 * ones, and stops at the first match. An explicit stack replaces recursion, so deep nesting does
 * not grow the call stack.
 */
using Eldeza.CadViewEntities;
using System;
using System.Collections.Generic;

namespace Eldeza.CadViewDocuments
{
    public static class ViewRepresentationExtensions
    {
        public static bool IsTrueForSelfOrVisibleNested(this IViewRepresentation topViewRepresentation, Predicate<IViewRepresentation> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(topViewRepresentation);
            Guard.ThrowIf.Argument.IsNull(predicate);

            var representationStack = new Stack<IViewRepresentation>();
            representationStack.Push(topViewRepresentation);

            // Children are pushed in enumeration order, so they are popped in reverse. There is no
            // visited set, so a representation reached along two paths is tested each time.
            while (representationStack.TryPop(out var viewRepresentation))
            {
                if (predicate(viewRepresentation))
                    return true;

                if (viewRepresentation is IComposedViewRepresentation composed)
                {
                    foreach (var nested in composed.GetVisibleNestedViewRepresentations())
                    {
                        representationStack.Push(nested);
                    }
                }
            }

            // Reached only after every reachable representation has failed the predicate.
            return false;
        }
    }
}
