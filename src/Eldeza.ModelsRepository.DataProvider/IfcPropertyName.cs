using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Имя свойства объекта IFC, которое описано в схеме приложения.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct IfcPropertyName : IEquatable<IfcPropertyName>
{
    private readonly string? _name;

    /// <summary>
    /// Создаёт имя свойства IFC.
    /// </summary>
    /// <param name="name">Имя свойства; пустая строка означает, что свойство не задано.</param>
    public IfcPropertyName(string name)
    {
        ThrowIf.Argument.IsNull(name);

        _name = name;
    }

    /// <summary>
    /// Имя свойства IFC.
    /// </summary>
    public string Name => _name ?? string.Empty;

    public bool Equals(IfcPropertyName other) => string.Equals(Name, other.Name, StringComparison.Ordinal);

    public override bool Equals(object? obj) => obj is IfcPropertyName other && Equals(other);

    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Name);

    public override string ToString() => Name;
}
