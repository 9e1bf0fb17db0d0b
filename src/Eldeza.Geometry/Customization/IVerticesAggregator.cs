namespace Eldeza.Geometry.Customization;

/// <summary>
/// Определяет интерфейс агрегатора вершин, в который построитель геометрии добавляет вершины по одной.
/// </summary>
/// <typeparam name="TVertex">Тип вершины.</typeparam>
public interface IVerticesAggregator<TVertex>
{
    /// <summary>
    /// Сообщает, сколько вершин будет добавлено, чтобы агрегатор мог заранее выделить место.
    /// </summary>
    /// <param name="count">Количество вершин.</param>
    void EnsureVerticesCapacity(int count);

    /// <summary>
    /// Добавляет вершину; её индекс равен количеству вершин, добавленных до неё.
    /// </summary>
    /// <param name="vertex">Вершина.</param>
    void AddVertex(in TVertex vertex);
}
