using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.Common.Guard;

public abstract partial class ThrowIf
{
    /// <summary>
    /// Проверки полей объекта: незаполненное поле означает, что объект используется не в том
    /// состоянии, бросается <see cref="InvalidOperationException"/>.
    /// </summary>
    public abstract class Field
    {
        /// <summary>
        /// Бросает <see cref="InvalidOperationException"/>, если поле равно null; иначе возвращает его значение.
        /// </summary>
        public static T IsNull<T>(
            [NotNull] T? field,
            [CallerArgumentExpression(nameof(field))] string? fieldName = null)
        {
            if (field is null)
                throw new InvalidOperationException($"Field is null: {fieldName}.");

            return field;
        }
    }
}
