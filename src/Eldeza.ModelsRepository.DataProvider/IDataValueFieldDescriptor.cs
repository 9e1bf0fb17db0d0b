namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Field holding a plain value rather than a reference.
/// </summary>
public interface IDataValueFieldDescriptor: IDataFieldDescriptor
{
    /// <summary>
    /// Идентификатор поля
    /// </summary>
    DataValueFieldId FieldId { get; }
}
