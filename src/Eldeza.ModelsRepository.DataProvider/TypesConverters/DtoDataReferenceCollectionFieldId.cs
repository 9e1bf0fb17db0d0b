/*
 * Holds a DataReferenceCollectionFieldId as its string name in a serializable form and rebuilds
 * the id from it. The empty constructor leaves DataName null for a serializer to set.
 */
using Eldeza.Infrastructure.Model;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	[Serializable]
    public sealed class DtoDataReferenceCollectionFieldId
    {
        public DtoDataReferenceCollectionFieldId()
        { }

        public DtoDataReferenceCollectionFieldId(DataReferenceCollectionFieldId dataFieldId)
        {
            Guard.ThrowIf.Argument.IsNull(dataFieldId, nameof(dataFieldId));
            DataName = (string)dataFieldId;
        }

		public DataReferenceCollectionFieldId ToDataReferenceCollectionFieldId()
        {
            // An unfilled DTO has a null name and throws DtoWasNotInitException instead of
            // building an id.
            if (DataName == null)
            {
                throw new DtoWasNotInitException(ToString() ?? string.Empty);
            }
            return new DataReferenceCollectionFieldId(DataName);
        }

        public string? DataName { get; set; }
    }
}
