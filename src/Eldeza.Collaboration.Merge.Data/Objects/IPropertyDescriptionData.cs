using Eldeza.Collaboration.Merge.Data.ValueField;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Описание свойства семейства.
/// </summary>
public interface IPropertyDescriptionData
{
	/// <summary>
	/// Имя свойства.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Данные поля значения свойства.
	/// </summary>
	public ValueFieldData FieldData { get; }

	/// <summary>
	/// Описание семейства, к которому относится свойство.
	/// </summary>
	public IFamilyDescriptionData FamilyDescription { get; }
}
