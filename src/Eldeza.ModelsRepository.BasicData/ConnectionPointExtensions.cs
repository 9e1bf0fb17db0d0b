/*
 * Extension methods that decide which rotation angles about its own axis a connection point may
 * take, from its cross-section and alignment slots. A section is a circle when it is an ellipse
 * whose height and width agree within Length.Epsilon, and only a circle with zero slots rotates
 * freely. Otherwise the allowed angles are those given by the slots (a full turn split evenly)
 * that also appear among the angles allowed by the profile. The profile angles depend on whether
 * the sizes match directly, match crosswise, or both. For non-circle profiles only slot counts of
 * 1 or 2 are kept, and every other count is treated as 0.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary> Represents connection point extensions. </summary>
public static class ConnectionPointExtensions
{
    /// <summary>
    /// Half-turn positions, chosen when widths and heights match directly, since turning a
    /// rectangle by π keeps its outline.
    /// </summary>
    private static readonly ConstantList<Angle> PiAlignedAngles = ConstantList.Create(Angle.Zero, Angle.Pi);
    /// <summary>
    /// Quarter-turn positions, chosen when the sizes match only crosswise, so the section must be
    /// turned by π/2 or 3π/2.
    /// </summary>
    private static readonly ConstantList<Angle> HalfPiAlignedAngles = ConstantList.Create(Angle.HalfPi, Angle.PiAndHalf);
    /// <summary>
    /// All four quarter turns, chosen when the sizes match both directly and crosswise, as for two
    /// equal squares.
    /// </summary>
    private static readonly ConstantList<Angle> AnglesWithHalfPiStep = ConstantList.Create(Angle.Zero, Angle.Pi, Angle.HalfPi, Angle.PiAndHalf);

    /// <summary>
    /// Free-rotation step count: 16 positions, a step of TwoPi/16, so the fifth entry (i = 4) is
    /// π/2.
    /// </summary>
    internal const uint DiscreteFullRotationAnglesCount = 16;

    /// <summary> Returns the number of alignment slots. </summary>
    public static uint GetActualAlignmentSlotsCount<T>(this T connection)
        where T : IConnectionPoint
    {
        // Circles keep their raw slot count. For other profiles only 1 or 2 survive, so a
        // rectangle with 4 slots reports 0.
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        if (connection.IsCircleProfile())
            return connection.AlignmentSlotCount;
        return connection.AlignmentSlotCount is 1 or 2
            ? connection.AlignmentSlotCount
            : default;
    }

    /// <summary> Identifies whether the cross-section is a circle or not. </summary>
    /// <returns> <c> true </c> if circle, <c> false </c> otherwise. </returns>
    [Pure]
    public static bool IsCircleProfile<T>(this T connection)
        where T : IConnectionPoint
    {
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        // Any other profile type is never a circle, even with equal sides.
        return connection.Profile == PipeProfileType.Ellipse
            && connection.Height.Equals(connection.Width, Length.Epsilon);
    }

    /// <summary>
    /// Geometry matches when the profiles and effective slot counts agree. With 1 or 2 slots the
    /// sizes must match in the same orientation. Otherwise a swap of width and height also counts,
    /// so 100×50 equals 50×100 when both report 0 slots.
    /// </summary>
    [Pure]
    public static bool GeometryEquals<T1, T2>(this T1 connection, T2 otherConnection)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        Guard.ThrowIf.Argument.IsNull(otherConnection, nameof(otherConnection));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

        if (connection.Profile != otherConnection.Profile)
            return false;

        var alignmentSlotCount = connection.GetActualAlignmentSlotsCount();
        var otherAlignmentSlotCount = otherConnection.GetActualAlignmentSlotsCount();
        if (alignmentSlotCount != otherAlignmentSlotCount)
            return false;

        if (alignmentSlotCount is 1 or 2)
            return connection.SideEquals(otherConnection);

        return connection.SideEquals(otherConnection)
            || connection.SwappedSideEquals(otherConnection);
    }

    /// <summary> Returns available angles. </summary>
    [Pure]
    public static ConstantList<Angle>? GetAvailableAngles<T1, T2>(this T1 connection, T2 otherConnection)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        // Returns null for a freely rotating connection. Circles get the slot angles only. Other
        // profiles get the slot angles that also appear, within Angle.Epsilon, among the profile
        // angles. Example: with 2 slots the slot angles are 0 and π, so a section matching only
        // crosswise (π/2, 3π/2) leaves an empty list.
        Guard.ThrowIf.Argument.IsNull(otherConnection, nameof(otherConnection));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        if (connection.IsOrientationFixed() is false)
            return default;

        if (connection.IsCircleProfile())
            return connection.GetAvailableAnglesBySlots();

        var angles = connection.GetAvailableAnglesBySlots();
        return connection.GetAvailableAnglesByProfile(otherConnection)
           .Where(x => angles.Any(y => x.Equals(y, Angle.Epsilon)))
           .ToConstantList();
    }

    /// <summary>
    /// Returns available angles.
    /// </summary>
    /// <param name="connection"> The connection. </param>
    /// <returns> Available angles. </returns>
    [Pure]
    public static ConstantList<Angle> GetAvailableAngles<T>(this T connection)
        where T : IConnectionPoint
    {
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        // Unlike the two-connection overload, free rotation yields 16 evenly spaced angles instead
        // of null.
        if (connection.IsOrientationFixed() is false)
            return DiscretizeFullRotation(DiscreteFullRotationAnglesCount);

        if (connection.IsCircleProfile())
            return connection.GetAvailableAnglesBySlots();

        var angles = connection.GetAvailableAnglesBySlots();
        // The profile set comes from the connection's own shape. A square gives all four quarter
        // turns, and any other section gives 0 and π.
        return connection.GetAvailableAnglesByProfile()
            .Where(x => angles.Any(y => x.Equals(y, Angle.Epsilon)))
            .ToConstantList();
    }
        

    [Pure]
    public static bool IsOrientationFixed<T>(this T connection)
        where T : IConnectionPoint
    {
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        // Non-circle sections are always fixed. A circle is fixed only when its raw slot count is
        // non-zero.
        return connection.IsCircleProfile() is false
            || connection.AlignmentSlotCount is not 0;
    }

    /// <summary> Identifies whether the cross-section height and width are equal or not. </summary>
    /// <returns> <c> true </c> if height and width are equal, <c> false </c> otherwise. </returns>
    public static bool SideEquals<T1, T2>(this T1 connection, T2 other)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        // Compares the two connections side to side, each within Length.Epsilon.
        return connection.Height.Equals(other.Height, Length.Epsilon)
            && connection.Width.Equals(other.Width, Length.Epsilon);
    }

    public static bool SwappedSideEquals<T1, T2>(this T1 connection, T2 other)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        // Crosswise comparison: this height against the other width, and this width against the
        // other height. Two equal squares satisfy both this and SideEquals.
        return connection.Height.Equals(other.Width, Length.Epsilon)
            && connection.Width.Equals(other.Height, Length.Epsilon);
    }

    /// <summary>
    /// True when the connection's own height equals its width, so it matches itself after a quarter
    /// turn.
    /// </summary>
    [Pure]
    private static bool SwappedSideEquals<T>(this T connection)
        where T : IConnectionPoint
        => connection.Height.Equals(connection.Width, Length.Epsilon);

    [Pure]
    private static ConstantList<Angle> GetAvailableAnglesByProfile<T1, T2>(this T1 connection, T2 otherConnection)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        var sideEquals = connection.SideEquals(otherConnection);
        var swappedSideEquals = connection.SwappedSideEquals(otherConnection);
        // Maps the direct and crosswise match results to the empty, quarter-turn, half-turn or
        // four-angle set.
        return sideEquals switch
        {
            false when swappedSideEquals is false => ConstantList<Angle>.Empty,
            false when swappedSideEquals is true => HalfPiAlignedAngles,
            true when swappedSideEquals is false => PiAlignedAngles,
            true when swappedSideEquals is true => AnglesWithHalfPiStep,
            _ => throw new ArgumentOutOfRangeException(nameof(sideEquals), sideEquals, default)
        };
    }

    [Pure]
    private static ConstantList<Angle> GetAvailableAnglesByProfile<T>(this T connection)
        where T : IConnectionPoint
        => connection.SwappedSideEquals()
            ? AnglesWithHalfPiStep
            : PiAlignedAngles;

    [Pure]
    private static ConstantList<Angle> GetAvailableAnglesBySlots<T>(this T connection)
        where T : IConnectionPoint
        => DiscretizeFullRotation(connection.GetActualAlignmentSlotsCount() is 0 ? 4 : connection.GetActualAlignmentSlotsCount());

    [Pure]
    private static ConstantList<Angle> DiscretizeFullRotation(uint anglesCount)
    {
        var builder = ConstantList.CreateBuilder<Angle>((int)anglesCount);
        for (var i = 0U; i < anglesCount; i++)
        {
            // Entry i is TwoPi·i/anglesCount, starting at zero and never reaching TwoPi. For
            // example, a count of 4 gives 0, π/2, π and 3π/2.
            builder.Add(Angle.TwoPi * i / anglesCount);
        }

        return builder.MoveToConstant();
    }
}
