namespace Eldeza.Guard;

/// <summary>
/// Проверки <see cref="global::Prisarix.Common.Guard.ThrowIf"/> под именем <c>Guard.ThrowIf</c>
/// для кода в пространствах имён Eldeza (там имя <c>Guard</c> означает <c>Eldeza.Guard</c>).
/// Вложенные классы объявлены заново, так как <c>using static</c> не видит унаследованных
/// вложенных типов.
/// </summary>
public static class ThrowIf
{
    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Argument"/>.
    /// </summary>
    public abstract class Argument : global::Prisarix.Common.Guard.ThrowIf.Argument
    {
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
    }

    /// <summary>
    /// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Operation"/>.
    /// </summary>
    public abstract class Operation : global::Prisarix.Common.Guard.ThrowIf.Operation
    {
    }
}
