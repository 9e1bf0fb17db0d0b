/*
 * Turns PointHistory flag tests into named predicates. Each one is true when its flag is set,
 * whatever other flags are also present.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform;

public static class PointHistoryExtensions
{
    [Pure]
    public static bool IsOrthoPoint(this PointHistory pointHistory) => pointHistory.HasFlag(PointHistory.OrthoActive);

    [Pure]
    public static bool IsNotMouseInput(this PointHistory pointHistory)
    {
        // A point counts as non-mouse when either the Keyboard or the Cord flag is set; it returns
        // false only when both are clear.
        return pointHistory.HasFlag(PointHistory.Keyboard) || pointHistory.HasFlag(PointHistory.Cord);
    }

    [Pure]
    public static bool IsOsnappedPoint(this PointHistory pointHistory) => pointHistory.HasFlag(PointHistory.Osnapped);

    /// <summary>
    /// Returns true when the host has no last point, that is when LastPointIsNotSet is present.
    /// </summary>
    [Pure]
    public static bool InvalidLastPoint(this PointHistory pointHistory) => pointHistory.HasFlag(PointHistory.LastPointIsNotSet);

    [Pure]
    public static bool IsAlignedPoint(this PointHistory pointHistory) => pointHistory.HasFlag(PointHistory.MouseClickWithCtrlShiftKeys);
}
