using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

public abstract partial class ThrowIf
{
    /// <summary>
    /// Постусловие (то, что должно выполняться по завершении операции): нарушение бросает <see cref="InvalidOperationException"/>.
    /// </summary>
    public abstract class Postcondition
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
                throw new InvalidOperationException("Postcondition failed: " + message);
        }
    }
}
