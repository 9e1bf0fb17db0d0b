namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Описание предопределенного семейства.
/// </summary>
public interface IPredefinedFamilyDescriptionData : IFamilyDescriptionData
{
}
