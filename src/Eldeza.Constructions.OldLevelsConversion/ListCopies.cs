/*
 * Copies the first count items of a read-only list into a new constant-list builder whose capacity
 * is the whole list's length, so callers can keep appending to it.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Constructions.OldLevelsConversion;

public static class ListCopies
{
    public static ConstantList<T>.Builder CopyFirst<T>(ReadOnlyList<T> list, int count)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));

        var result = ConstantList.CreateBuilder<T>(list.Count);
        for (var i = 0; i < count; ++i)
        {
            result.Add(list[i]);
        }

        return result;
    }
}
