using Eldeza.Mesh;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Адрес ячейки в шаблоне штампа.
/// Штамп может быть составным, состоять из нескольких разделов.
/// Каждый раздел имеет таблицу.
/// </summary>
/// <param name="SectionIndex">Индекс раздела. Нумерация от нуля.</param>
/// <param name="RowIndexWithinSection">
/// Индекс строки внутри раздела. Нумерация от нуля.
/// Положительные индексы направлены вверх, как в <see cref="MeshTable"/>.
/// </param>
/// <param name="ColumnIndex">Индекс столбца раздела. Нумерация от нуля.</param>
public readonly record struct StampTemplateCellAddress(
    int SectionIndex,
    int RowIndexWithinSection,
    int ColumnIndex);
