/*
 * Orders family accessors so the most specific one comes first, and finds the first accessor that
 * supports a given family. SortFromMostToLeastSpecific builds a map from each accessor's type to
 * the accessors whose types it is assignable to. It then runs a depth-first walk over that map
 * with an explicit stack, adding each accessor only after all less specific ones have been added.
 * Finally it reverses the result. GetFirstSupportingOrNull scans a list in order, so on a sorted
 * list the most specific supporting accessor wins.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

internal static class FamilyAccessorsHelper
{
    /// <summary>
    /// Both overloads check their arguments and then run the same in-order search; the first hit is
    /// returned, so list order decides which accessor wins.
    /// </summary>
    internal static T? GetFirstSupportingOrNull<T>(this ConstantList<T> accessors, [NotNull] IReadOnlyPredefinedFamily family)
        where T : class, IFamilyAccessor
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(accessors.IsValid, nameof(accessors));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        return GetFirstSupportingOrNullInternal<T>(accessors, family);
    }

    internal static T? GetFirstSupportingOrNull<T>(
        this ReadOnlyList<T> accessors,
        [NotNull] IReadOnlyPredefinedFamily family
    )
        where T : class, IFamilyAccessor
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(accessors.IsValid, nameof(accessors));

        Guard.ThrowIf
            .Argument
            .IsNull(family, nameof(family));

        return GetFirstSupportingOrNullInternal(accessors, family);
    }

    /// <summary>
    /// Example with IB deriving from IA and accessors [a(IA), b(IB)]: the map holds IB -&gt; [a].
    /// Visiting a adds it at once, since nothing is less specific. Visiting b finds a already
    /// traversed, so b is added next. The builder holds [a, b] and is returned reversed as [b, a].
    /// </summary>
    internal static ConstantList<T> SortFromMostToLeastSpecific<T>(this ReadOnlyList<T> accessors) where T : class, IFamilyAccessor
    {
        // This is modified topological sort
        
        Guard.ThrowIf.Argument.IsStructNotInitialized(accessors.IsValid, nameof(accessors));
        
        var sortedAccessors = ConstantList.CreateBuilder<T>(accessors.Count);
        // Built before the walk so that each step can look up the less specific accessors of the
        // current type by key.
        var lessSpecificAccessorsByMoreSpecificType = CreateLessSpecificAccessorsByMoreSpecificType(accessors);

        var accessorsTraverseStack = new Stack<T>();
        // A missing entry means unvisited. The state tells whether an accessor is still waiting on
        // its less specific ones or is finished.
        var accessorsTraverseState = new Dictionary<T, AccessorTraverseState>(accessors.Count);

        foreach (var accessor in accessors)
        {
            // Once every accessor is in the builder, the rest of the outer loop can only meet
            // finished accessors, so it stops early.
            if (accessors.Count == sortedAccessors.Count)
            {
                return Reverse(sortedAccessors);
            }

            // Each inner walk empties its stack, and every accessor it touched ends in Traversed,
            // so any other state here is rejected.
            if (accessorsTraverseState.TryGetValue(accessor, out var accessorState))
            {
                Guard.ThrowIf
                    .Precondition
                    .Failed(
                        accessorState == AccessorTraverseState.Traversed,
                        $"Unexpected visit state: {accessorState}");
            }
            else
            {
                accessorsTraverseStack.Push(accessor);
                TraverseUntilStackIsEmpty(
                    accessorsTraverseStack,
                    accessorsTraverseState,
                    lessSpecificAccessorsByMoreSpecificType,
                    sortedAccessors
                );
            }
        }

        return Reverse(sortedAccessors);
    }

    /// <summary>
    /// Picks the first accessor whose declared type the family's interface type can be assigned to,
    /// such as the same interface or one it derives from; returns null when none match or the list
    /// is empty.
    /// </summary>
    private static T? GetFirstSupportingOrNullInternal<T>(
        ReadOnlyList<T> accessors,
        [NotNull] IReadOnlyPredefinedFamily family
    ) where T : class, IFamilyAccessor
    {
        foreach (var accessor in accessors)
        {
            if (accessor.BaseSupportingFamilyType.IsAssignableFrom(family.PredefinedFamilyDescription.IfaceType))
            {
                return accessor;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares every ordered pair of distinct indices, which costs n² checks. An entry is made
    /// only for types that have at least one less specific accessor.
    /// </summary>
    private static Dictionary<Type, List<T>> CreateLessSpecificAccessorsByMoreSpecificType<T>(
        ReadOnlyList<T> accessors
    ) where T : class, IFamilyAccessor
    {
        var lessSpecificAccessorsByMoreSpecificType = new Dictionary<Type, List<T>>(accessors.Count);

        for (int moreSpecificAccessorCandidateIndex = 0; moreSpecificAccessorCandidateIndex < accessors.Count; moreSpecificAccessorCandidateIndex++)
        {
            for (int lessSpecificAccessorCandidateIndex = 0; lessSpecificAccessorCandidateIndex < accessors.Count; lessSpecificAccessorCandidateIndex++)
            {
                if (moreSpecificAccessorCandidateIndex == lessSpecificAccessorCandidateIndex)
                {
                    continue;
                }

                var moreSpecificAccessor = accessors[moreSpecificAccessorCandidateIndex];
                var lessSpecificAccessorCandidate = accessors[lessSpecificAccessorCandidateIndex];

                if (moreSpecificAccessor.BaseSupportingFamilyType.IsAssignableTo(
                    lessSpecificAccessorCandidate.BaseSupportingFamilyType))
                {
                    // Two accessors declaring the same type would be assignable both ways and
                    // leave the choice ambiguous, so the check expects the types to differ and
                    // names the type in its message.
                    Guard.ThrowIf
                        .Invariant
                        .Failed(
                            moreSpecificAccessor.BaseSupportingFamilyType != lessSpecificAccessorCandidate.BaseSupportingFamilyType,
                            $"Several family accessors for {moreSpecificAccessor.BaseSupportingFamilyType}");

                    lessSpecificAccessorsByMoreSpecificType
                        .GetOrAdd(moreSpecificAccessor.BaseSupportingFamilyType, () => new List<T>())
                        .Add(lessSpecificAccessorCandidate);
                }
            }
        }

        return lessSpecificAccessorsByMoreSpecificType;
    }

    /// <summary>
    /// Peeks instead of popping so that an accessor stays on the stack until all its less specific
    /// accessors are finished. It is added on its second visit, which gives post-order: least
    /// specific first.
    /// </summary>
    private static void TraverseUntilStackIsEmpty<T>(
        Stack<T> accessorsTraverseStack,
        Dictionary<T, AccessorTraverseState> accessorsTraverseState,
        Dictionary<Type, List<T>> lessSpecificAccessorsByMoreSpecificType,
        ConstantList<T>.Builder sortedAccessors
    )
        where T : class, IFamilyAccessor
    {
        while (accessorsTraverseStack.Count != 0)
        {
            var current = accessorsTraverseStack.Peek();

            if (accessorsTraverseState.TryGetValue(current, out var visitState))
            {
                switch (visitState)
                {
                    // An accessor can be pushed by two different parents before it is visited; the
                    // copy found later, already finished, is just dropped.
                    case AccessorTraverseState.Traversed:
                        accessorsTraverseStack.Pop();
                        break;

                    case AccessorTraverseState.LessSpecificAccessorsTraversing:
                        // All less specific accessors pushed above this one have been popped by
                        // now, so they are already in the builder ahead of it.
                        sortedAccessors.Add(current);
                        accessorsTraverseStack.Pop();
                        accessorsTraverseState[current] = AccessorTraverseState.Traversed;
                        break;

                    default:
                        Guard.ThrowHelper.ThrowInvalidOperationException(
                            $"Unexpected state of accessor in traverse stack: {visitState}");
                        break;
                }
            }
            else
            {
                // Marked before its children are pushed, so a path that leads back here finds this
                // in-progress state and is reported as a cycle.
                accessorsTraverseState[current] = AccessorTraverseState.LessSpecificAccessorsTraversing;

                if (lessSpecificAccessorsByMoreSpecificType
                    .TryGetValue(current.BaseSupportingFamilyType, out var lessSpecificAccessors))
                {
                    foreach (var lessSpecificAccessor in lessSpecificAccessors)
                    {
                        if (!accessorsTraverseState.TryGetValue(lessSpecificAccessor, out var subAccessorVisitState))
                        {
                            accessorsTraverseStack.Push(lessSpecificAccessor);
                        }
                        else
                        {
                            // A less specific accessor that is already known must be finished. An
                            // in-progress one means the walk came back to an accessor still on its
                            // own path.
                            Guard.ThrowIf
                                .Invariant
                                .Failed(
                                    subAccessorVisitState == AccessorTraverseState.Traversed,
                                    "Cycle in families hierarhy exists");
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Swaps pairs from both ends in place. For Count 5 it swaps indices 0↔4 and 1↔3 and leaves 2;
    /// for 0 or 1 items no swap runs. The builder is then turned into a constant list.
    /// </summary>
    private static ConstantList<T> Reverse<T>(ConstantList<T>.Builder sortedAccessors) where T : class, IFamilyAccessor
    {
        for (int index = 0; index < sortedAccessors.Count / 2; index++)
        {
            (
                sortedAccessors[index],
                sortedAccessors[sortedAccessors.Count - index - 1]
            ) =
            (
                sortedAccessors[sortedAccessors.Count - index - 1],
                sortedAccessors[index]
            );
        }

        return sortedAccessors.MoveToConstant();
    }
    
    private enum AccessorTraverseState
    {
        LessSpecificAccessorsTraversing = 0,
        Traversed = 1
    }
}
