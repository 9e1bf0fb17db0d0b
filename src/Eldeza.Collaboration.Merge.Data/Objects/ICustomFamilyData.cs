namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Пользовательское семейство.
/// </summary>
public interface ICustomFamilyData : IFamilyData
{
	/// <summary>
	/// Описание пользовательского семейства.
	/// </summary>
	public new ICustomFamilyDescriptionData FamilyDescription { get; }
}
