using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Часть ключа порядка постраничного вывода
///<br/>
/// Сортировка: роль страницы → координата размещения штампа на листе (сверху вниз, затем слева направо) →
/// идентификатор объекта модели → номер части.
/// </summary>
public readonly record struct StampPageKey(
    StampRole Role,
    Meter X,
    Meter Y,
    ModelObjectId ModelObjectId,
    int PartNumber)
{
    /// <summary>
    /// Создать ключ по штампу и его размещению, номер части равен единице.
    /// </summary>
    public static StampPageKey Of(IStamp stamp)
    {
        // A stamp's own page is always part 1, the number that StampPartId reserves for the owning
        // stamp, so table parts (2 and up) sort after it.
        Guard.ThrowIf.Argument.IsNull(stamp);
        return Of(stamp, stamp.Transformation, 1);
    }

    /// <summary>
    /// Создать ключ по штампу, его размещению на листе и номеру части графления.
    /// </summary>
    public static StampPageKey Of(IStamp stamp, TransformationMatrix placement, int partNumber)
    {
        Guard.ThrowIf.Argument.IsNull(stamp);
        Guard.ThrowIf.Argument.IsNull(placement);

        // Only the translation of the placement goes into the key. Rotation and scale do not
        // affect the page order.
        var translation = placement.Translation;
        return new StampPageKey(
            stamp.TitleBlockForm.GetRole(),
            translation.X,
            translation.Y,
            stamp.FamilyId.DataObjectId.Id,
            partNumber);
    }
}
