using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Finds the changes between two compositions of a collection.
/// </summary>
public static class VersionedComposition
{
    /// <summary>
    /// True when <paramref name="current"/> was made from <paramref name="previous"/>; its added and
    /// removed members are then the changes. With no previous composition there are none.
    /// </summary>
    public static bool TryGetChangesSince<T>(
        IReadOnlyCollection<T>? previous,
        IReadOnlyCollection<T> current,
        [NotNullWhen(true)] out IVersionedComposition<T>? changes)
    {
        Guard.ThrowIf.Argument.IsNull(current);

        if (current is IVersionedComposition<T> currentComposition
            && previous is IVersionedComposition<T> previousComposition
            && currentComposition.PreviousVersion == previousComposition.Version)
        {
            changes = currentComposition;
            return true;
        }

        changes = null;
        return false;
    }
}
