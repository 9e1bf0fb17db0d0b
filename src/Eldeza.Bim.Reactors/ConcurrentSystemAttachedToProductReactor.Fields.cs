using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Bim.Reactors;

internal sealed partial class ConcurrentSystemAttachedToProductReactor
{
    /// <summary>
    /// Куда записываются допустимые значения.
    /// </summary>
    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;

    /// <summary>
    /// Поле системы в присоединяемом семействе текущей системы.
    /// </summary>
    private readonly DataValueFieldId _currentSystemFieldId;

    /// <summary>
    /// Поле скрытых систем вида.
    /// </summary>
    private readonly DataValueFieldId _viewVisibleSystemFieldId;

    /// <summary>
    /// Поле систем вида, исключённых из подсветки.
    /// </summary>
    private readonly DataValueFieldId _viewNotHighlightedSystemFieldId;

    /// <summary>
    /// Присоединяемое семейство текущей системы.
    /// </summary>
    private readonly RepositoryObjectId _attachableInstanceId;
}
