/*
 * Resolves one property of one family for the property-changing handlers. The family is looked up
 * through the write access by the id's FamilyId, and the property is then taken by its
 * DataFieldId.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using System;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PropertyInstanceProvider : IPropertyInstanceProvider
{
	public IPropertyInstance GetPropertyInstance(RepositoryWriteAccess access, InstanceFieldId instanceFieldId)
	{
		// A missing family throws InvalidOperationException here instead of returning a result, so
		// the exception reaches the caller's transaction.
		if (!access.TryGetFamily(instanceFieldId.FamilyId, out var family))
			throw new InvalidOperationException($"Can't get family instance with id {instanceFieldId.FamilyId} from repository");

		return family.GetProperty(instanceFieldId.DataFieldId);
	}
}
