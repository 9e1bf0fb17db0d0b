using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Guard;

/// <summary>
/// Бросание исключений из отдельного метода (<c>Guard.ThrowHelper...</c>): вызывающий метод
/// остаётся коротким, а анализ null-состояний знает, что после вызова управление не возвращается.
/// </summary>
public static class ThrowHelper
{
    /// <summary>
    /// Всегда бросает <see cref="InvalidOperationException"/> с данным сообщением.
    /// </summary>
    [DoesNotReturn]
    public static void ThrowInvalidOperationException(string message) =>
        throw new InvalidOperationException(message);
}
