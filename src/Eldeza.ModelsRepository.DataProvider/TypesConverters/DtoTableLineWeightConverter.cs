using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Класс содержит методы, позволяющие выполнять преобразования объектов <see cref="TableLineWeight"/>
/// в объекты передачи данных.
/// </summary>
internal static class DtoTableLineWeightConverter
{
    /// <summary>
    /// Метод выполняет конвертацию источника толщины линии в базовый тип для DTO объекта.
    /// </summary>
    /// <param name="weight">Значение толщины линии.</param>
    /// <returns>
    /// Возвращает результат конвертации.
    /// </returns>
    public static int? ToDtoSource(TableLineWeight? weight)
        => weight?.Source is {} source ? (int)source : null;

    /// <summary>
    /// Метод вычисляет значение, которое должно быть сохранено в регистре толщины линии в соответствии с
    /// заданной толщиной линии.
    /// </summary>
    /// <param name="weight">
    /// Толщина линии.
    /// </param>
    /// <returns>
    /// Возвращает вычисленное значение, которое необходимо установить в регистр толщины в базе данных.
    /// </returns>
    public static int ToDtoValue(TableLineWeight? weight) => weight?.Value ?? 0;

    /// <summary>
    /// Метод выполняет конвертацию регистровых значений толщины линии в объект значения
    /// </summary>
    /// <param name="source">Источник толщины линии.</param>
    /// <param name="value">Значение толщины линии.</param>
    /// <returns>Возвращает переопределение толщины линии, описанное регистровыми значениями.</returns>
    public static TableLineWeight? FromDto(int? source, int value)
        => source switch
           {
               {} data => (TableLineWeightSource)data switch
                          {
                              TableLineWeightSource.ByTableSettings => TableLineWeight.ByTableSettings,
                              TableLineWeightSource.Explicit => TableLineWeight.Explicit(value),
                              TableLineWeightSource.NoLine => TableLineWeight.NoLine,
                              TableLineWeightSource.ByLayer => TableLineWeight.ByLayer,
                              TableLineWeightSource.ByBlock => TableLineWeight.ByBlock,
                              TableLineWeightSource.ByLineType => TableLineWeight.ByLineType,
                              TableLineWeightSource.ByDefault => TableLineWeight.ByDefault,
                              TableLineWeightSource.ByStyle => TableLineWeight.ByStyle,
                              TableLineWeightSource.ByParametricLineType => TableLineWeight.ByParametricLineType(value),
                              _ => throw new ArgumentOutOfRangeException(nameof(source), source, null)
                          },

               _ => null
           };
}
