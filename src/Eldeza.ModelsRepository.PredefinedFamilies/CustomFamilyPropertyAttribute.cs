namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, идентифицирующий свойство custom-семейства.
/// </summary>
public sealed class CustomFamilyPropertyAttribute : Attribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="propertyId">Идентификатор свойства.</param>
    public CustomFamilyPropertyAttribute(string propertyId)
    {
        Guard.ThrowIf.Argument.IsNull(propertyId);
        // The id is stored as given. Unlike facade ids it is not parsed, so any non-null string is
        // accepted.
        PropertyId = propertyId;
    }

    /// <summary>
    /// Идентификатор свойства.
    /// </summary>
    public string PropertyId { get; }
}
