using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Перечислитель вложенных элементов представлений.
/// </summary>
public ref struct NestedRepresentationsEnumerable
{
    /// <summary>
    /// The snapshot reference is held alongside the enumerator so the snapshot stays alive while it
    /// is read, and is released in Dispose.
    /// </summary>
    private readonly RepresentationsSnapshot.Ref _snapshotRef;

    private RepresentationsSnapshot.AllRepresentationsEnumerable.Enumerator _enumerator;

    private readonly bool _hasValue;

    /// <summary>
    /// The parameterless form is the empty sequence: MoveNext is false and Dispose does nothing, so
    /// a default instance is safe to foreach over.
    /// </summary>
    public NestedRepresentationsEnumerable()
    {
        _hasValue = false;
        _snapshotRef = default;
        _enumerator = default;
    }

    internal NestedRepresentationsEnumerable(RepresentationsSnapshot.Ref snapshotRef)
    {
        _hasValue = true;
        _snapshotRef = snapshotRef;
        _enumerator = snapshotRef.AllRepresentations.GetEnumerator();
    }

    /// <summary>
    /// Возвращает перечислитель, выполняющий итерацию по элементам объектов представлений, не исключаемых из рассмотрения пользовательским фильтром.
    /// </summary>
    /// <returns>Перечислитель вложенных элементов представлений.</returns>
    public NestedRepresentationsEnumerable GetEnumerator()
    {
        // Returns a copy of itself, so a foreach works on its own copy of the enumerator.
        return this;
    }

    public static NestedRepresentationsEnumerable Empty() => new NestedRepresentationsEnumerable();

    /// <summary>
    /// Перемещает перечислитель к следующему элементу.
    /// </summary>
    /// <returns>true, если перечислитель был успешно перемещен к следующему элементу; этот метод возвращает false, если больше нет элементов.</returns>
    public bool MoveNext()
    {
        if (!_hasValue)
            return false;

        // Skips every representation hidden by the custom filter; Current is only meaningful after
        // MoveNext returns true.
        while (_enumerator.MoveNext())
        {
            if (!_enumerator.Current.ShouldCullByCustomFilter())
                return true;
        }

        return false;
    }

    /// <summary>
    /// Текущий элемент в коллекции.
    /// </summary>
    public IViewRepresentation Current => _enumerator.Current;

    /// <summary>
    /// Выполняет определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
    /// </summary>
    public void Dispose()
    {
        if (!_hasValue)
            return;

        _enumerator.Dispose();
        // The enumerator is disposed before the snapshot it walks.
        _snapshotRef.Dispose();
    }
}
