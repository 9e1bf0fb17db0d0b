/*
 * Creates an empty mutable dictionary from keys of T to RepositoryObjectId, returned as
 * non-generic IDictionary so callers need not know T.
 */
using System.Collections;
using System.Collections.Generic;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.Fields
{

	[ProhibitInheritance]
	[EquatableValueObject]
	[Mutable]
	internal sealed class ReferenceDictionaryCreator<T>:IReferenceDictionaryCreator
	{

		public IDictionary CreateReferenceDictionary()
			=> new Dictionary<T, RepositoryObjectId>();

	}

}
