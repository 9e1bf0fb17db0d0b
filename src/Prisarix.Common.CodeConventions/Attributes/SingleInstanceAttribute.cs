using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает класс, единственный экземпляр которого служит реализацией указанного интерфейса.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class SingleInstanceAttribute : Attribute
{
    /// <summary>
    /// Создает пометку класса.
    /// </summary>
    /// <param name="serviceType">Интерфейс, который реализует единственный экземпляр.</param>
    public SingleInstanceAttribute(Type serviceType)
    {
        ServiceType = serviceType;
    }

    /// <summary>
    /// Интерфейс, который реализует единственный экземпляр.
    /// </summary>
    public Type ServiceType { get; }
}
