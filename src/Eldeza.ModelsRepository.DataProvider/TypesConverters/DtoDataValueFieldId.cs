/*
 * Serializable DTO that stores a DataValueFieldId as its string name so it can be persisted and
 * rebuilt.
 */
using System;
using Eldeza.Infrastructure.Model;
using Eldeza.ModelsRepository.DataProvider.Exceptions;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	[Serializable]
	public sealed class DtoDataValueFieldId
	{
		public DtoDataValueFieldId()
		{ }

		public DtoDataValueFieldId(DataValueFieldId dataFieldId)
		{
			Guard.ThrowIf.Argument.IsNull(dataFieldId, nameof(dataFieldId));
            DataName = (string)dataFieldId;
		}

		public DataValueFieldId ToDataValueFieldId()
		{
			// A DTO left with a null DataName, such as one from the empty constructor that was
			// never filled, raises DtoWasNotInitException.
			if (DataName == null)
			{
				throw new DtoWasNotInitException(ToString() ?? string.Empty);
			}
			return new DataValueFieldId(DataName);
		}

		public string? DataName { get; set; }
	}
}
