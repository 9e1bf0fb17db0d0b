namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Предопределенное семейство.
/// </summary>
public interface IPredefinedFamilyData : IFamilyData
{
	/// <summary>
	/// Описание предопределенного семейства.
	/// </summary>
	public new IPredefinedFamilyDescriptionData FamilyDescription { get; }

	/// <summary>
	/// Шаблон семейства.
	/// </summary>
	public IPredefinedFamilyData? Template { get; }
}
