using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

public abstract partial class ThrowIf
{
    /// <summary>
    /// Проверки допустимости операции в текущем состоянии объекта.
    /// </summary>
    public abstract class Operation
    {
        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если условие допустимости
        /// <paramref name="isValid"/> не выполнено.
        /// </summary>
        public static void Invalid(
            [DoesNotReturnIf(false)] bool isValid,
            [CallerArgumentExpression(nameof(isValid))] string? message = null)
        {
            if (!isValid)
                throw new InvalidOperationException(message);
        }
    }
}
