using System.Diagnostics.CodeAnalysis;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Ventilation.CommandHandlers.Resources;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Ventilation.CommandHandlers.EquipmentCreators;

/// <summary>
/// Each check returns true with a null result, or false with one of the cached failures below, so
/// callers can return that result as it is.
/// </summary>
internal static class EquipmentConnectionExtensions
{
    /// <summary>
    /// Failures are built once from the resource strings, so the culture in effect at first use
    /// fixes their text.
    /// </summary>
    private static readonly IFallibleCommandOutput<EmptyOutput> ConnectionPointsAreNotInTheSamePlane = FallibleCommandOutput.Fail(Strings.ConnectionPointsAreNotInTheSamePlane);
    private static readonly IFallibleCommandOutput<EmptyOutput> ConnectionPointsAreNotCoaxial = FallibleCommandOutput.Fail(Strings.ConnectionPointsAreNotCoaxial);
    private static readonly IFallibleCommandOutput<EmptyOutput> WrongConnectionPointsCount = FallibleCommandOutput.Fail(Strings.WrongConnectionPointsCount);
    private static readonly IFallibleCommandOutput<EmptyOutput> ConnectionPointsAreParallel = FallibleCommandOutput.Fail(Strings.ConnectionPointsAreParallel);
    private static readonly IFallibleCommandOutput<EmptyOutput> SizesOfTheConnectionPointsAreNotTheSame = FallibleCommandOutput.Fail(Strings.SizesOfTheConnectionPointsAreNotTheSame);
    private static readonly IFallibleCommandOutput<EmptyOutput> PositionsOfTheConnectionPointsAreTheSame = FallibleCommandOutput.Fail(Strings.PositionsOfTheConnectionPointsAreTheSame);
    private static readonly IFallibleCommandOutput<EmptyOutput> ConnectionPointsAreCoaxial = FallibleCommandOutput.Fail(Strings.ConnectionPointsAreCoaxial);
        private static readonly IFallibleCommandOutput<EmptyOutput> ConnectionPointsAreNotReversed = FallibleCommandOutput.Fail(Strings.ConnectionPointsAreNotReversed);

    /// <summary>
    /// Order matters: indexing [0] and [1] is valid only after the count check, and size is
    /// compared only once the axes line up. The first failing check supplies the result.
    /// </summary>
    internal static bool CheckConsistencyForEquipmentWithTwoCoaxialPoints(
        this ReadOnlyList<EquipmentConnection> connections,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));
        if (!connections.IsConnectionCountConsistency(2, out result)) return false;
        if(!connections.AllConnectionsWithDifferentPositions(out result)) return false;
        if(!connections[0].IsCoaxialAndReversedWith(connections[1], out result)) return false;
        if (!connections[0].IsHasSameProfileSizeWith(connections[1], out result)) return false;
        return true;
    }
    /// <summary>
    /// Проверяет, пересекаются ли оси двух <see cref="EquipmentConnection"/>.
    /// </summary>
    /// <param name="first">Первый объект для проверки.</param>
    /// <param name="second">Второй объект для проверки.</param>
    /// <param name="result">Результат проверки.</param>
    internal static bool IsAxisIntersectWith(this EquipmentConnection first, EquipmentConnection second, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));

        // The two Z axes serve as connection directions; lines that do not cross report the
        // not-in-the-same-plane message.
        if(LineIntersectionHelper.AreLinesIntersect(first.Matrix.Translation, first.Matrix.ZAxis, second.Matrix.Translation, second.Matrix.ZAxis))
        {
            result = null;
            return true;
        }
        result = ConnectionPointsAreNotInTheSamePlane;
        return false;
    }

    /// <summary>
    /// Проверяет, коаксиальны ли два <see cref="EquipmentConnection"/> и смотрят ли они друг на друга.
    /// </summary>
    /// <param name="first">Первый объект для проверки.</param>
    /// <param name="second">Второй объект для проверки.</param>
    /// <param name="result">Результат проверки.</param>
    internal static bool IsCoaxialAndReversedWith(this EquipmentConnection first, EquipmentConnection second, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));

        if (first.IsCoaxialAndReversed(second))
        {
            result = null;
            return true;
        }

        // The same message is used whether the axes are off or the points face the same way.
        result = ConnectionPointsAreNotCoaxial;
        return false;
    }

    /// <summary>
    /// The two points face opposite ways on two parallel axes that are not one line, as the ends of a duck do.
    /// </summary>
    internal static bool IsReversedAndNotCoaxialWith(this EquipmentConnection first, EquipmentConnection second, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));

        if (!first.Matrix.ZAxis.IsCodirectional(-second.Matrix.ZAxis, 1e-5))
        {
            result = ConnectionPointsAreNotReversed;
            return false;
        }

        if (first.IsCoaxialAndReversed(second))
        {
            result = ConnectionPointsAreCoaxial;
            return false;
        }

        result = null;
        return true;
    }

    ///<summary>
    /// Проверяет, имеют ли объекты <see cref="EquipmentConnection"/> соответствующее количество.
    /// </summary>
    /// <param name="connections">Список <see cref="EquipmentConnection"/>.</param>
    /// <param name="expectedConnectionCount">Требуемое количество.</param>
    /// <param name="result">Результат проверки.</param>
    internal static bool IsConnectionCountConsistency(
        this ReadOnlyList<EquipmentConnection> connections,
        int expectedConnectionCount,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));
        if(connections.Count == expectedConnectionCount)
        {
            result = null;
            return true;
        }
        result = WrongConnectionPointsCount;
        return false;
    }

    /// <summary>
    /// Проверяет, не параллельны ли ZAxis между собой.
    /// </summary>
    /// <param name="first">Первый объект для проверки.</param>
    /// <param name="second">Второй объект для проверки.</param>
    /// <param name="result">Результат проверки.</param>
    internal static bool IsNotParallelTo(this EquipmentConnection first, EquipmentConnection second, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));

        var firstZAxis = first.Matrix.ZAxis;
        var secondZAxis = second.Matrix.ZAxis;

        // Opposite Z axes on one line are also parallel under this check, so coaxial pairs fail it
        // too.
        if(!firstZAxis.IsParallel(secondZAxis))
        {
            result = null;
            return true;
        }
        result = ConnectionPointsAreParallel;
        return false;
    }

    /// <summary>
    /// Проверяет, одинаковы ли у объектов <see cref="EquipmentConnection"/> размеры соединительных точек.
    /// </summary>
    /// <param name="first">Первый объект для проверки.</param>
    /// <param name="second">Второй объект для проверки.</param>
    /// <param name="result">Результат проверки.</param>
    internal static bool IsHasSameProfileSizeWith(this EquipmentConnection first, EquipmentConnection second, [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));

        // Swapped sides also count as a match, so a 200 x 100 point fits a 100 x 200 one.
        if(first.Connection.SideEquals(second.Connection) || first.Connection.SwappedSideEquals(second.Connection))
        {
            result = null;
            return true;
        }
        result = SizesOfTheConnectionPointsAreNotTheSame;
        return false;
    }

    /// <summary>
    /// Проверяет, все ли объекты <see cref="EquipmentConnection"/> имеют разные позиции.
    /// </summary>
    /// <param name="connections">Список с объектами <see cref="EquipmentConnection"/> для проверки.</param>
    /// <param name="result">Результат проверки.</param>
    internal static bool AllConnectionsWithDifferentPositions(
        this ReadOnlyList<EquipmentConnection> connections,
        [MaybeNullWhen(true)] out IFallibleCommandOutput<EmptyOutput> result)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connections.IsValid, nameof(connections));
        // Every pair is compared once; with fewer than two points the loops do not run and the
        // check passes.
        for (var index = 0; index < connections.Count - 1; index++)
        {
            for (var secondIndex = index + 1; secondIndex < connections.Count; secondIndex++)
            {
                var first = connections[index];
                var second = connections[secondIndex];
                var firstPosition = first.Matrix.Translation;
                var secondPosition = second.Matrix.Translation;
                // Positions closer than Meter.Epsilon count as the same point.
                if (!firstPosition.Equals(secondPosition, Meter.Epsilon)) continue;
                result = PositionsOfTheConnectionPointsAreTheSame;
                return false;
            }
        }

        result = null;
        return true;
    }
}
