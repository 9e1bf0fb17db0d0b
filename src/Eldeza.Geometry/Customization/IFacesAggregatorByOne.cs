namespace Eldeza.Geometry.Customization;

/// <summary>
/// Определяет интерфейс агрегатора граней, в который построитель геометрии добавляет треугольные грани по одной.
/// </summary>
public interface IFacesAggregatorByOne
{
    /// <summary>
    /// Сообщает, сколько граней будет добавлено, чтобы агрегатор мог заранее выделить место.
    /// </summary>
    /// <param name="count">Количество граней.</param>
    void EnsureFacesCapacity(int count);

    /// <summary>
    /// Добавляет треугольную грань по индексам трёх её вершин.
    /// </summary>
    void AddFace(int i1, int i2, int i3);
}
