/*
 * Builds a ConcurrentCustomTypeSerializer from the given type definitions after rejecting a null
 * sequence; the attribute requests one factory per lifetime scope tagged with
 * IApplicationLifetimeTag.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCustomTypeSerializerFactory : IConcurrentCustomTypeSerializerFactory
{
	public IConcurrentCustomTypeSerializer Create(IEnumerable<ITypeDefinition> typeDefinitions)
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitions);
		return new ConcurrentCustomTypeSerializer(typeDefinitions);
	}
}
