using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Идентификатор импортированного проекта IFC: глобальный идентификатор его объекта IfcProject.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct ImportedIfcProjectId : IEquatable<ImportedIfcProjectId>
{
    /// <summary>
    /// Пустой идентификатор: проект не задан.
    /// </summary>
    public static readonly ImportedIfcProjectId Empty = new(IfcGuid.Empty);

    /// <summary>
    /// Создаёт идентификатор по глобальному идентификатору проекта IFC.
    /// </summary>
    public ImportedIfcProjectId(IfcGuid value)
    {
        Value = value;
    }

    /// <summary>
    /// Глобальный идентификатор проекта IFC.
    /// </summary>
    public IfcGuid Value { get; }

    public bool Equals(ImportedIfcProjectId other) => Value.Equals(other.Value);

    public override bool Equals(object? obj) => obj is ImportedIfcProjectId other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => Value.ToString();
}
