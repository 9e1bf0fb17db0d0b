namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Описание свойства пользовательского семейства.
/// </summary>
public interface ICustomFamilyPropertyDescriptionData : IPropertyDescriptionData, IRepositoryObjectData
{
	/// <summary>
	/// Описание пользовательского семейства, к которому относится свойство.
	/// </summary>
	public new ICustomFamilyDescriptionData FamilyDescription { get; }
}
