/*
 * Supplies the concurrent root-reference cloner for products, adds no members of its own, and is
 * marked for one instance per application lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[ConcurrencyImplementation]
internal sealed class ConcurrentProductRootReferenceCloner : ConcurrentRootReferenceCloner<IReadOnlyProduct>
{
}
