using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Bim.Reactors;

internal sealed partial class ConcurrentLevelAttachedToProductReactor
{
    /// <summary>
    /// Куда записываются допустимые значения.
    /// </summary>
    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

    /// <summary>
    /// Поле уровня в присоединяемом семействе текущего уровня.
    /// </summary>
    private readonly DataValueFieldId _productLevelIdFieldId;

    /// <summary>
    /// Поле текущего уровня вида.
    /// </summary>
    private readonly DataValueFieldId _viewLevelIdFieldId;

    /// <summary>
    /// Поле скрытых уровней вида.
    /// </summary>
    private readonly DataValueFieldId _viewVisibleLevelsIdFieldId;

    /// <summary>
    /// Присоединяемое семейство текущего уровня.
    /// </summary>
    private readonly RepositoryObjectId _attachableInstanceId;
}
