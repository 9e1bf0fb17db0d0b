using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Фасад семейства, заранее неизвестный на момент компиляции.
/// </summary>
[CustomFamilyFacade("00000000-0000-0000-0000-000000000000")]
public interface IUserDefinedCustomFamilyFacade : ICustomFamilyFacade
{
    /// <summary>
    /// Идентификатор фасада семейства.
    /// </summary>
    /// <remarks>
    /// <b>Не удалять!</b><br/>
    /// На уроне метапроектирования часть фаблейса не подставляеится. В этом случае засовывается этот guid, чтобы oas всё-таки заработал.
    /// </remarks>
    static readonly FamilyFacadeId FacadeId = new(Guid.Empty);
}
