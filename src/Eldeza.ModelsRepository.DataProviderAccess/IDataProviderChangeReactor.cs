using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Подписчик на события поставщика данных репозитория.
/// </summary>
public interface IDataProviderChangeReactor
{
    /// <summary>
    /// Состояние модели изменилось.
    /// </summary>
    void ModelStateChanged(ReadOnlyList<ChangeDescription> changeDescriptions);

    /// <summary>
    /// Изменилось состояние системы контроля версий.
    /// </summary>
    void VCSChanged();

    /// <summary>
    /// Изменился список локальных изменений.
    /// </summary>
    void LocalChangesListChanged();
}
