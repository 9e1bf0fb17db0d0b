namespace Eldeza.Geometry.Customization;

/// <summary>
/// Определяет интерфейс агрегатора лиц, разбиение которых необходимо произвести большим количеством сегментов.
/// </summary>
public interface IFacesAggregatorAtOnce
{
    /// <summary>
    /// Устанавливает значение последовательности индексов (значений от 0 и выше) на одну или несколько граней,
    /// которые необходимо разбить на несколько сегментов.
    /// </summary>
    /// <param name="indices">Последовательность индексов <see cref="ISectionDescription.Sections"/></param>.
    void SetFaces(IReadOnlyList<int> indices);
}
