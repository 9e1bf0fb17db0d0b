using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Guard;

/// <summary>
/// Проверки <see cref="global::Prisarix.Common.Guard.ThrowIf"/> под именем <c>Guard.ThrowIf</c>
/// (для кода с <c>using Guard;</c> и <c>using static Guard.ThrowIf;</c>). Вложенные классы
/// объявлены заново, так как <c>using static</c> не видит унаследованных вложенных типов.
/// </summary>
public static class ThrowIf
{
    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Argument"/>.
    /// </summary>
    public abstract class Argument : global::Prisarix.Common.Guard.ThrowIf.Argument
    {
        /// <summary>
        /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull{T}"/>;
        /// объявлено здесь, чтобы было доступно через <c>using static Guard.ThrowIf.Argument</c>.
        /// </summary>
        public static new T IsNull<T>(
            [NotNull] T? argument,
            [CallerArgumentExpression(nameof(argument))] string? argumentName = null) =>
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(argument, argumentName);
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Variable"/>.
    /// </summary>
    public abstract class Variable : global::Prisarix.Common.Guard.ThrowIf.Variable
    {
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Field"/>.
    /// </summary>
    public abstract class Field : global::Prisarix.Common.Guard.ThrowIf.Field
    {
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Precondition"/>.
    /// </summary>
    public abstract class Precondition : global::Prisarix.Common.Guard.ThrowIf.Precondition
    {
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Invariant"/>.
    /// </summary>
    public abstract class Invariant : global::Prisarix.Common.Guard.ThrowIf.Invariant
    {
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Postcondition"/>.
    /// </summary>
    public abstract class Postcondition : global::Prisarix.Common.Guard.ThrowIf.Postcondition
    {
        /// <summary>
        /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Postcondition.Failed"/>;
        /// объявлено здесь, чтобы было доступно через <c>using static Guard.ThrowIf.Postcondition</c>.
        /// </summary>
        public static new void Failed(
            [DoesNotReturnIf(false)] bool condition,
            [CallerArgumentExpression(nameof(condition))] string? message = null) =>
            global::Prisarix.Common.Guard.ThrowIf.Postcondition.Failed(condition, message);
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Operation"/>.
    /// </summary>
    public abstract class Operation : global::Prisarix.Common.Guard.ThrowIf.Operation
    {
    }
}
