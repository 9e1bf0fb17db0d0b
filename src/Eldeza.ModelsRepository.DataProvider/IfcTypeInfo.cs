using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Имя типа данных IFC, в котором записывается значение свойства (например, IfcLabel).
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct IfcTypeInfo
{
    /// <summary>
    /// Создаёт сведения о типе данных IFC.
    /// </summary>
    /// <param name="name">Имя типа; null или пустая строка — тип не задан.</param>
    public IfcTypeInfo(string? name)
    {
        Name = name;
    }

    /// <summary>
    /// Тип не задан (пустое имя).
    /// </summary>
    public static IfcTypeInfo Empty { get; } = new(string.Empty);

    /// <summary>
    /// Имя типа данных IFC; null, если тип не задан.
    /// </summary>
    public string? Name { get; }
}
