namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Фасад custom-семейства: интерфейс, помеченный <see cref="CustomFamilyFacadeAttribute"/>.
/// </summary>
public interface ICustomFamilyFacade : IFamilyFacadeBase;
