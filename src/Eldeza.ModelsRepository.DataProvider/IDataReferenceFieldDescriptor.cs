/*
 * Describes a reference field by adding its identifier to the common field descriptor.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public interface IDataReferenceFieldDescriptor : IDataFieldDescriptor
{
    /// <summary>
    /// Идентификатор поля
    /// </summary>
    DataReferenceFieldId FieldId { get; }
}
