using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Common.Guard;

/// <summary>
/// Бросание исключений из отдельного метода: вызывающий метод остаётся коротким, а анализ
/// null-состояний знает, что после вызова управление не возвращается.
/// </summary>
public abstract class ThrowHelper
{
    private protected ThrowHelper()
    {
    }

    /// <summary>
    /// Всегда бросает <see cref="InvalidOperationException"/> с данным сообщением.
    /// </summary>
    [DoesNotReturn]
    public static void ThrowInvalidOperationException(string message) =>
        throw new InvalidOperationException(message);
}
