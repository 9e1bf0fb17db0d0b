namespace Eldeza.ModelsRepository.DataProvider.Fields;

/// <summary>
/// Параметр контейнера, допускающий чтение значения
/// </summary>
public interface IReadableDataField<out T> : IDataField
{
    /// <summary>
    /// Получить типизированное значение параметра
    /// </summary>
    /// <returns> Значение типа T </returns>
    T GetTypedValue();
}
