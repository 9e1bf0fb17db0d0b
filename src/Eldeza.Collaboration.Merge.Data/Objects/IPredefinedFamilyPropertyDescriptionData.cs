namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Описание свойства предопределенного семейства.
/// </summary>
public interface IPredefinedFamilyPropertyDescriptionData : IPropertyDescriptionData
{
	/// <summary>
	/// Описание предопределенного семейства, к которому относится свойство.
	/// </summary>
	public new IPredefinedFamilyDescriptionData FamilyDescription { get; }
}
