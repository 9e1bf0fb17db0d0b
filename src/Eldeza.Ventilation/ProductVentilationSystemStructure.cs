using Eldeza.Ventilation.Descriptions;

namespace Eldeza.Ventilation;

/// <summary>
/// Представляет группу элементов вентиляции.
/// </summary>
/// <param name="Product">Элементарный продукт.</param>
/// <param name="SystemStructure">Структура системы вентиляции.</param>
public readonly record struct ProductVentilationSystemStructure(
    IProductWithChecks Product,
    VentilationSystemStructure SystemStructure);
