namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Помеченная для подстановки служебного значения ячейка шаблона штампа.
/// </summary>
/// <param name="Address">Адрес ячейки в шаблоне.</param>
/// <param name="MarkerNumber">Номер маркера; каждый номер подставляет служебное значение ровно одного типа.</param>
public readonly record struct StampTemplateMarkerCell(StampTemplateCellAddress Address, int MarkerNumber);
