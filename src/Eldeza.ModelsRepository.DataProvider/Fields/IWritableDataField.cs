namespace Eldeza.ModelsRepository.DataProvider.Fields;

/// <summary>
/// Параметр контейнера, допускающий изменение значения
/// </summary>
public interface IWritableDataField<in T> : IDataField
{
    /// <summary>
    /// Установить значение параметра
    /// </summary>
    /// <param name="value"> Новое значение </param>
    /// <exception cref="InvalidCastException"> Присваиваемое значение имеет неверный тип </exception>
    void SetValue(T value);
}
