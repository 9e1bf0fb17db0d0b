using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

/// <summary>
/// То же, что <see cref="ThrowIf.Precondition"/>, для кода, который с
/// <c>using Prisarix.Common.Guard;</c> пишет <c>Precondition...</c> без <c>ThrowIf</c>;
/// дополнительно — краткая форма <c>Precondition.Require(...)</c>.
/// </summary>
public abstract class Precondition : ThrowIf.Precondition
{
    /// <summary>
    /// Требует выполнения условия: бросает <see cref="InvalidOperationException"/>, если оно ложно.
    /// </summary>
    public static void Require(
        [DoesNotReturnIf(false)] bool condition,
        [CallerArgumentExpression(nameof(condition))] string? message = null) =>
        Failed(condition, message);

    /// <summary>
    /// Требует, чтобы значение было задано: бросает <see cref="ArgumentNullException"/>, если оно равно null.
    /// </summary>
    public static void Require<T>(
        [NotNull] T? value,
        [CallerArgumentExpression(nameof(value))] string? valueName = null)
    {
        if (value is null)
            throw new ArgumentNullException(valueName);
    }
}
