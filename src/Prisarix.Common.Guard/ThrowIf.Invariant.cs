using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

public abstract partial class ThrowIf
{
    /// <summary>
    /// Инвариант (внутреннее допущение, которое должно выполняться всегда): нарушение бросает <see cref="InvalidOperationException"/>.
    /// </summary>
    public abstract class Invariant
    {
        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если условие <paramref name="condition"/> не выполнено.
        /// </summary>
        /// <param name="condition">Условие, которое должно быть истинным.</param>
        /// <param name="message">Описание нарушения; по умолчанию — текст самого условия.</param>
        public static void Failed(
            [DoesNotReturnIf(false)] bool condition,
            [CallerArgumentExpression(nameof(condition))] string? message = null)
        {
            if (!condition)
                throw new InvalidOperationException("Invariant failed: " + message);
        }

        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если условие <paramref name="condition"/>
        /// не выполнено; сообщение составляется по шаблону <see cref="string.Format(string, object?[])"/>.
        /// </summary>
        public static void Failed(
            [DoesNotReturnIf(false)] bool condition,
            string format,
            params object?[] args)
        {
            if (!condition)
                throw new InvalidOperationException("Invariant failed: " + string.Format(format, args));
        }
    }
}
