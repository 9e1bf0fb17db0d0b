using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Имя класса объекта IFC (например, IfcBuildingStorey).
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct IfcObjectClass : IEquatable<IfcObjectClass>
{
    private readonly string? _name;

    /// <summary>
    /// Создаёт имя класса IFC.
    /// </summary>
    /// <param name="name">Имя класса; пустая строка означает, что класс не задан.</param>
    public IfcObjectClass(string name)
    {
        ThrowIf.Argument.IsNull(name);

        _name = name;
    }

    /// <summary>
    /// Имя класса IFC.
    /// </summary>
    public string Name => _name ?? string.Empty;

    public bool Equals(IfcObjectClass other) => string.Equals(Name, other.Name, StringComparison.Ordinal);

    public override bool Equals(object? obj) => obj is IfcObjectClass other && Equals(other);

    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Name);

    public override string ToString() => Name;
}
