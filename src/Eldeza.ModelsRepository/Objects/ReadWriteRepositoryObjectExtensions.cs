/*
 * Extension that reads a read-write repository object's data type id from the data descriptor of
 * its object reflection.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Objects
{
    public static class ReadWriteRepositoryObjectExtensions
    {
        public static DataTypeId GetDataTypeId(this IReadWriteRepositoryObject repositoryObject)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObject, nameof(repositoryObject));

            return repositoryObject.GetObjectReflection().DataDescriptor.DataTypeId;
        }
    }
}
