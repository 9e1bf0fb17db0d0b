namespace Eldeza.ModelsRepository.DataProvider.Fields;

/// <summary>
/// Параметр контейнера со значением типа <typeparamref name="T"/>: читается и записывается
/// </summary>
public interface IDataField<T> : IReadableDataField<T>, IWritableDataField<T>
{
}
