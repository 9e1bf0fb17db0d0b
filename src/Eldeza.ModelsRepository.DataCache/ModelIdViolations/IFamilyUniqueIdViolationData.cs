using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ModelIdViolations;

/// <summary>
///     Нарушение уникальности обозначения семейств
/// </summary>
public interface IFamilyUniqueIdViolationData : IDataWithInnerEntries
{
    /// <summary>
    ///     Обозначения модели
    /// </summary>

    public string Id { get; }

    /// <summary>
    ///     Описания семейств с таким же обозначением
    /// </summary>
    IReadOnlyList<FamilyIdentityDescription> FamiliesWithSameId { get; }
}
