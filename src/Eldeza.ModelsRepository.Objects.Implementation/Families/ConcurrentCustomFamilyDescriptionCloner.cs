/*
 * Supplies the concurrent root-reference cloner for custom family descriptions, adds nothing to
 * its generic base, and is marked for one instance per application lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[ConcurrencyImplementation]
internal sealed class ConcurrentCustomFamilyDescriptionCloner : ConcurrentRootReferenceCloner<IReadOnlyCustomFamilyDescription>
{
}
