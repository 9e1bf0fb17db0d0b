/*
 * Serializable DTO that stores a DataReferenceFieldId as its string name. The constructor fills
 * DataName through the id's string conversion, and ToDataReferenceFieldId reverses it.
 */
using System;
using Eldeza.Infrastructure.Model;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	[Serializable]
	public sealed class DtoDataReferenceFieldId
	{
		public DtoDataReferenceFieldId()
		{ }

		public DtoDataReferenceFieldId(DataReferenceFieldId dataFieldId)
		{
			Guard.ThrowIf.Argument.IsNull(dataFieldId, nameof(dataFieldId));
            DataName = (string)dataFieldId;
        }

		public DataReferenceFieldId ToDataReferenceFieldId()
		{
			// A null name means the DTO was never filled, so no id can be built.
			if (DataName == null)
			{
				throw new DtoWasNotInitException(ToString() ?? string.Empty);
			}
			return new DataReferenceFieldId(DataName);
		}

		public string? DataName { get; set; }
	}
}
