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
    /// Проверки аргументов метода: бросают <see cref="ArgumentException"/> или его наследника
    /// с именем аргумента.
    /// </summary>
    public abstract class Argument
    {
        /// <summary>
        /// Бросает <see cref="ArgumentNullException"/>, если аргумент равен null; иначе возвращает его.
        /// </summary>
        public static T IsNull<T>(
            [NotNull] T? argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
        {
            if (argument is null)
                throw new ArgumentNullException(argumentName);

            return argument;
        }

        /// <summary>
        /// Бросает <see cref="ArgumentNullException"/>, если строка равна null, и
        /// <see cref="ArgumentException"/>, если она пуста.
        /// </summary>
        public static void IsNullOrEmpty(
            [NotNull] string? argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
        {
            if (argument is null)
                throw new ArgumentNullException(argumentName);

            if (argument.Length == 0)
                throw new ArgumentException("Argument must not be an empty string.", argumentName);
        }

        /// <summary>
        /// Бросает <see cref="ArgumentNullException"/>, если последовательность равна null, и
        /// <see cref="ArgumentException"/>, если в ней нет элементов.
        /// </summary>
        public static void IsNullOrEmpty<T>(
            [NotNull] IEnumerable<T>? argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
        {
            if (argument is null)
                throw new ArgumentNullException(argumentName);

            if (!argument.Any())
                throw new ArgumentException("Argument must not be an empty sequence.", argumentName);
        }

        /// <summary>
        /// Бросает <see cref="ArgumentException"/>, если структура-аргумент не инициализирована
        /// (ей передан признак инициализации, например <c>x.IsValid</c>, равный false).
        /// </summary>
        public static void IsStructNotInitialized(
            bool isInitialized,
            [CallerArgumentExpression(nameof(isInitialized))] string? argumentName = null)
        {
            if (!isInitialized)
                throw new ArgumentException("Argument structure is not initialized.", argumentName);
        }

        /// <summary>
        /// Бросает <see cref="ArgumentException"/>, если структура-аргумент равна значению по умолчанию.
        /// </summary>
        public static void IsStructNotInitialized<T>(
            T argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
            where T : struct
        {
            if (EqualityComparer<T>.Default.Equals(argument, default))
                throw new ArgumentException("Argument structure is not initialized.", argumentName);
        }

        /// <summary>
        /// Бросает <see cref="ArgumentOutOfRangeException"/>, если значение вне отрезка
        /// [<paramref name="min"/>; <paramref name="max"/>] (границы допустимы).
        /// </summary>
        public static void OutOfRange<T>(
            T argument,
            T min,
            T max,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
            where T : IComparable<T>
        {
            if (argument.CompareTo(min) < 0 || argument.CompareTo(max) > 0)
                throw new ArgumentOutOfRangeException(argumentName, argument, $"Argument must be in [{min}; {max}].");
        }

        /// <summary>
        /// Бросает <see cref="ArgumentOutOfRangeException"/>, если число бесконечно или не является числом (NaN).
        /// </summary>
        public static void IsInfinityOrNaN(
            double argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
        {
            if (!double.IsFinite(argument))
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must be a finite number.");
        }

        /// <summary>
        /// Бросает <see cref="ArgumentOutOfRangeException"/>, если число равно нулю.
        /// </summary>
        public static void IsZero<T>(
            T argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
            where T : INumberBase<T>
        {
            if (T.IsZero(argument))
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must not be zero.");
        }

        /// <summary>
        /// Бросает <see cref="ArgumentOutOfRangeException"/>, если число отрицательно.
        /// </summary>
        public static void Negative<T>(
            T argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
            where T : INumberBase<T>
        {
            if (T.IsNegative(argument))
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must not be negative.");
        }

        /// <summary>
        /// Бросает <see cref="ArgumentOutOfRangeException"/>, если число отрицательно или равно нулю.
        /// </summary>
        public static void NegativeOrZero<T>(
            T argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
            where T : INumberBase<T>
        {
            if (T.IsNegative(argument) || T.IsZero(argument))
                throw new ArgumentOutOfRangeException(argumentName, argument, "Argument must be positive.");
        }

        /// <summary>
        /// Бросает <see cref="ArgumentException"/>, если дескриптор (указатель) равен нулю.
        /// </summary>
        public static void IsIntPtrZero(
            IntPtr argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null)
        {
            if (argument == IntPtr.Zero)
                throw new ArgumentException("Argument must not be a zero handle.", argumentName);
        }
    }
}
