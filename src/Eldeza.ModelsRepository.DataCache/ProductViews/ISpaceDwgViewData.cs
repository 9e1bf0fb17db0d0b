using Eldeza.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ProductViews;

/// <summary>
///     Данные представления 3D-чертежа
/// </summary>
public interface ISpaceDwgViewData : IDwgViewData
{
    /// <summary>
    ///     Нужно ли отображать ортогональную проекцию
    /// </summary>
    bool ShowProjection { get; }

    /// <summary>
    ///     Нужно ли скрывать вспомогательную графику
    /// </summary>
    bool HideAuxiliaryGraphics { get; }

    /// <summary>
    ///     Матрица преобразований проекции.
    /// </summary>
    ProjectionTransformationMatrix? ProjectionTransformationMatrix { get; }

    /// <summary>
    ///     Длина стрелки выноски
    /// </summary>
    Length LeaderArrowLength { get; }

    /// <summary>
    ///     Длина выносной полочки
    /// </summary>
    Length LeaderExtensionLineElementLength { get; }

    /// <summary>
    ///     Режим подсвечивания элемента
    /// </summary>
    ElementHighlightingMode HighlightingMode { get; }
}
