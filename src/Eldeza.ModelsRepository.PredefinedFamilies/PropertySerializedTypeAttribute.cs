namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, определяющий тип свойства, который однозначно сериализуем/десериализуем с помощью <see cref="System.Text.Json"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class PropertySerializedTypeAttribute : Attribute
{
    /// <inheritdoc cref="PropertySerializedTypeAttribute"/>
    public Type Type { get; }

    /// <summary>
    /// Конструктор.
    /// </summary>
    public PropertySerializedTypeAttribute(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        // The type is stored as given, with no check here that System.Text.Json can handle it.
        Type = type;
    }
}
