namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Фасад предопределённого семейства, которое входит в изделие не более одного раза.
/// </summary>
public interface ISingleFamilyFacade : IPredefinedFamilyFacade;
