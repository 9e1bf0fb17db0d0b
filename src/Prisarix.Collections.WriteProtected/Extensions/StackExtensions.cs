/*
 * Pushes a ReadOnlyList onto a Stack, either in list order or reversed, after checking that the
 * list struct was initialized and the stack is not null.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Prisarix.Collections.WriteProtected.Extensions;

public static class StackExtensions
{
    public static void PushRange<T>(this Stack<T> stack, ReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));
        Guard.ThrowIf.Argument.IsNull(stack);
        foreach (var item in list)
        {
            stack.Push(item);
        }
    }

    public static void PushReversedRange<T>(this Stack<T> stack, ReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));
        Guard.ThrowIf.Argument.IsNull(stack);
        // Walking from the end pushes list[0] last, so it ends on top: [a, b, c] leaves a on top,
        // where PushRange would leave c.
        for (var i = list.Count - 1; i >= 0; i--)
        {
            stack.Push(list[i]);
        }
    }
}
