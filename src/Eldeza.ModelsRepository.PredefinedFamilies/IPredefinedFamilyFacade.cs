namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Фасад предопределённого семейства: интерфейс, помеченный <see cref="PredefinedFamilyAttribute"/>.
/// </summary>
public interface IPredefinedFamilyFacade : IFamilyFacadeBase;
