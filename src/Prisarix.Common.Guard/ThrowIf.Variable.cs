using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

public abstract partial class ThrowIf
{
    /// <summary>
    /// Проверки локальных переменных (результатов поиска, вычислений): нарушение означает
    /// неверное состояние, бросается <see cref="InvalidOperationException"/>.
    /// </summary>
    public abstract class Variable
    {
        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если переменная равна null; иначе возвращает её.
        /// </summary>
        public static T IsNull<T>(
            [NotNull] T? variable,
            [CallerArgumentExpression(nameof(variable))] string? variableName = null)
        {
            if (variable is null)
                throw new InvalidOperationException($"Variable is null: {variableName}.");

            return variable;
        }

        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если последовательность равна null или пуста.
        /// </summary>
        public static void IsNullOrEmpty<T>(
            [NotNull] IEnumerable<T>? variable,
            [CallerArgumentExpression(nameof(variable))] string? variableName = null)
        {
            if (variable is null)
                throw new InvalidOperationException($"Variable is null: {variableName}.");

            if (!variable.Any())
                throw new InvalidOperationException($"Variable is empty: {variableName}.");
        }

        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если структура не инициализирована
        /// (признак инициализации равен false).
        /// </summary>
        public static void IsStructNotInitialized(
            bool isInitialized,
            [CallerArgumentExpression(nameof(isInitialized))] string? variableName = null)
        {
            if (!isInitialized)
                throw new InvalidOperationException($"Variable structure is not initialized: {variableName}.");
        }

        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если число равно нулю.
        /// </summary>
        public static void IsZero<T>(
            T variable,
            [CallerArgumentExpression(nameof(variable))] string? variableName = null)
            where T : INumberBase<T>
        {
            if (T.IsZero(variable))
                throw new InvalidOperationException($"Variable is zero: {variableName}.");
        }

        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если число отрицательно.
        /// </summary>
        public static void Negative<T>(
            T variable,
            [CallerArgumentExpression(nameof(variable))] string? variableName = null)
            where T : INumberBase<T>
        {
            if (T.IsNegative(variable))
                throw new InvalidOperationException($"Variable is negative ({variable}): {variableName}.");
        }
    }
}
