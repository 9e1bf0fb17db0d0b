using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает класс как реализацию указанного (в том числе обобщённого открытого) интерфейса,
/// которую находят по этому признаку.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class IsImplementationOfAttribute : Attribute
{
    public IsImplementationOfAttribute(Type implementedType)
    {
        Guard.ThrowIf.Argument.IsNull(implementedType, nameof(implementedType));

        ImplementedType = implementedType;
    }

    /// <summary>
    /// Реализуемый интерфейс.
    /// </summary>
    public Type ImplementedType { get; }
}
