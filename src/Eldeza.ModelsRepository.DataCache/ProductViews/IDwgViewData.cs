using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления 2D-чертежа, включая лист документации
/// </summary>
public interface IDwgViewData : IProductOwnedViewData
{
    /// <summary>
    ///     Масштаб чертежа
    /// </summary>
    PositiveScalar DwgScale { get; }

    /// <summary>
    ///     Имя файла представления
    /// </summary>
    string? DwgFileName { get; }

    /// <summary>
    ///     Масштаб документа
    /// </summary>
    PositiveScalar DocumentScale { get; }
}
