using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает контракт (класс атрибута, базовый класс или интерфейс), реализации которого
/// собираются через отражение для названного набора сборок (например, <c>"EldezaApi"</c>).
/// Отметку читает анализатор поставки (Eldeza.DeliveryGuards).
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = false)]
public sealed class ReflectionCollectedContractAttribute : Attribute
{
    /// <summary>
    /// Создаёт отметку для набора сборок <paramref name="setName"/>.
    /// </summary>
    public ReflectionCollectedContractAttribute(string setName)
    {
        SetName = setName;
    }

    /// <summary>
    /// Имя набора сборок, для которого собирается контракт.
    /// </summary>
    public string SetName { get; }
}
