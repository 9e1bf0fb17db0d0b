/*
 * Holds two counts returned by a color change: the objects that matched and the objects that
 * changed.
 */
namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed record ChangeColorCommandResult(
    int MatchingObjectsCount,
    int ChangedObjectsCount);
