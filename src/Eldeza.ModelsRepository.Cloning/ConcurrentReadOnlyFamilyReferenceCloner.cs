/*
 * Registers the ownership-based reference cloner for IReadOnlyFamily, with one instance per
 * application lifetime scope.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Cloning;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentReadOnlyFamilyReferenceCloner : ConcurrentOwnershipReferenceCloner<IReadOnlyFamily>
{
}
