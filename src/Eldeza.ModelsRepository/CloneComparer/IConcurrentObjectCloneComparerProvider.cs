/*
 * Finds the clone comparer for an object type; when false is returned, the out comparer may be
 * null and must not be used.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.CloneComparer;

public interface IConcurrentObjectCloneComparerProvider
{
    bool TryGetComparer(Type objectType,
        [MaybeNullWhen(false)] out IConcurrentObjectCloneComparer comparer);
}
