/*
 * Orders a flat list of constructions into depth-first tree order, keeping each construction after
 * its owner. Sort first files every item either as a root, when its owner key is null, or under
 * its owner's key. It then sorts the roots and each group of siblings with Compare. Finally it
 * walks from the roots with an explicit stack, using PushInReverse so that siblings come out in
 * sorted order. getKey must return the same values that getOwnerKey returns for the children, or
 * those children are never reached and the final count check throws.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Порядок строк дерева конструкций: каждый потомок стоит строго после своего хозяина,
    /// а братья упорядочены по высоте, округлённой через
    /// <see cref="ReplacementShiftTexts.RoundMillimeters"/>, затем по имени.
    /// </summary>
    internal static class ConstructionTreeOrder
    {
        /// <summary>
        /// Возвращает все <paramref name="constructions"/> в порядке обхода дерева в глубину,
        /// в котором каждый потомок стоит строго после своего хозяина. Хозяин определяется
        /// через <paramref name="getKey"/> и <paramref name="getOwnerKey"/>.
        /// </summary>
        internal static T[] Sort<T, TKey>(
            ReadOnlyList<T> constructions,
            Func<T, TKey> getKey,
            Func<T, TKey?> getOwnerKey,
            Func<T, string> getName,
            Func<T, Meter> getHeight)
            where T : class
            where TKey : struct
        {
            // The list is a struct, so it is checked for being initialised rather than for null.
            Guard.ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
            Guard.ThrowIf.Argument.IsNull(getKey, nameof(getKey));
            Guard.ThrowIf.Argument.IsNull(getOwnerKey, nameof(getOwnerKey));
            Guard.ThrowIf.Argument.IsNull(getName, nameof(getName));
            Guard.ThrowIf.Argument.IsNull(getHeight, nameof(getHeight));

            var roots = new List<T>();
            var childrenByOwner = new Dictionary<TKey, List<T>>();

            foreach (var construct in constructions)
            {
                TKey? ownerKey = getOwnerKey(construct);

                if (!ownerKey.HasValue)
                {
                    // Без хозяина — корень дерева.
                    roots.Add(construct);
                    continue;
                }

                TKey key = ownerKey.GetValueOrDefault();

                // A group is created on an owner's first child, so owners without children get no
                // entry and the lookup during traversal simply finds nothing.
                if (!childrenByOwner.TryGetValue(key, out List<T> children))
                {
                    children = new List<T>();
                    childrenByOwner.Add(key, children);
                }

                children.Add(construct);
            }

            roots.Sort((left, right) => Compare(left, right, getName, getHeight));

            foreach (List<T> children in childrenByOwner.Values)
            {
                children.Sort((left, right) => Compare(left, right, getName, getHeight));
            }

            var ordered = new List<T>(constructions.Count);
            var pending = new Stack<T>();

            // Example: roots R1 (0 m) and R2 (3 m), where R1 owns C1 (1 m) and C2 (0.5 m). The
            // stack yields R1, then C2 and C1, then R2, so the result is R1, C2, C1, R2.
            PushInReverse(pending, roots);

            while (pending.Count > 0)
            {
                T construct = pending.Pop();

                ordered.Add(construct);

                if (childrenByOwner.TryGetValue(getKey(construct), out List<T> children))
                {
                    PushInReverse(pending, children);
                }
            }

            // An item whose owner chain never reaches a root is never pushed, for example two
            // constructions that own each other or one whose owner key matches no key. The count
            // then falls short and this check throws.
            Guard.ThrowIf.Invariant.Failed(ordered.Count == constructions.Count,
                "Every construction of the tree is under its owner");

            return ordered.ToArray();
        }

        private static void PushInReverse<T>(Stack<T> pending, List<T> constructions)
        {
            // В обратном порядке, чтобы первым со стека снимался первый из братьев.
            for (int i = constructions.Count - 1; i >= 0; i--)
            {
                pending.Push(constructions[i]);
            }
        }

        private static int Compare<T>(T left, T right, Func<T, string> getName, Func<T, Meter> getHeight)
            where T : class
        {
            Meter leftHeight = getHeight(left);
            Meter rightHeight = getHeight(right);

            // Высоты сравниваются округлёнными, чтобы погрешность вычислений не меняла порядок.
            int byHeight = ReplacementShiftTexts.RoundMillimeters(leftHeight)
                .CompareTo(ReplacementShiftTexts.RoundMillimeters(rightHeight));

            if (byHeight != 0)
            {
                return byHeight;
            }

            // When rounded heights are equal, the display-name comparison decides, so names affect
            // the order only among siblings at the same height.
            return DisplayNameComparer.Instance.Compare(getName(left), getName(right));
        }
    }
}
