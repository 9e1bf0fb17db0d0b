namespace Eldeza.ModelsRepository.DataProvider;
/// <summary>
/// Common base of every field descriptor; the cloner type is null when the field declares none.
/// </summary>
public interface IDataFieldDescriptor
{
    /// <summary>
    /// Тип данных поля
    /// </summary>
    Type FieldType { get; }

    /// <summary>
    /// Тип клонирующего объекта поля
    /// </summary>
    Type? FieldCloner { get;  }
}
