/*
 * Flattens a value into its leaf items, breadth-first. Dictionaries contribute their keys and
 * non-null values, other non-string enumerables contribute their non-null items, and anything else
 * is yielded as a leaf. A visited set skips items already seen, so repeats and cycles end up
 * yielded once.
 */
using System.Collections;
using System.Collections.Generic;

#nullable enable

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;

internal static class ComplexValueDecomposer
{
    internal static IEnumerable<object> DecomposeValue(object value)
    {
        // The method is an iterator, so this null check runs at the first enumeration, not at the
        // call.
        Guard.ThrowIf.Argument.IsNull(value);

        HashSet<object> visited = new HashSet<object>();
        Queue<object> queue = new Queue<object>();

        queue.Enqueue(value);

        while (queue.Count > 0)
        {
            object currentValue = queue.Dequeue();

            // The set uses default equality, so equal values are yielded once. For example, the
            // list [1, [2, 1], "ab"] yields 1, "ab", 2, and the second 1 is skipped.
            if (!visited.Add(currentValue))
                continue;

            // The dictionary test must come first because a dictionary is also enumerable, and
            // enumerating it directly would queue whole entries instead of keys and values.
            if (TryProcessDictionary(currentValue, queue) || TryProcessCollection(currentValue, queue))
                continue;

            yield return currentValue;
        }
    }

    private static bool TryProcessDictionary(object value, Queue<object> queue)
    {
        if (value is not IDictionary dictionary)
            return false;

        foreach (DictionaryEntry entry in dictionary)
        {
            queue.Enqueue(entry.Key);

            if (entry.Value != null)
                queue.Enqueue(entry.Value!);
        }

        return true;
    }

    private static bool TryProcessCollection(object value, Queue<object> queue)
    {
        // A string is excluded so that it is yielded whole rather than split into characters.
        if (value is not IEnumerable enumerable || value is string)
            return false;

        foreach (var item in enumerable)
        {
            if (item != null)
                queue.Enqueue(item);
        }

        return true;
    }
}
