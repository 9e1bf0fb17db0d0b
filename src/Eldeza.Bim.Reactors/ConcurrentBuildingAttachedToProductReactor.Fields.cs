using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Bim.Reactors;

internal sealed partial class ConcurrentBuildingAttachedToProductReactor
{
    /// <summary>
    /// Куда записываются допустимые значения.
    /// </summary>
    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

    /// <summary>
    /// Поле здания в присоединяемом семействе текущего здания.
    /// </summary>
    private readonly DataValueFieldId _buildingIdFieldId;

    /// <summary>
    /// Присоединяемое семейство текущего здания.
    /// </summary>
    private readonly RepositoryObjectId _attachableInstanceId;
}
