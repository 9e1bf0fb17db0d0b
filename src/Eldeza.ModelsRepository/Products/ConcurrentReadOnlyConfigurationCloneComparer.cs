/*
 * Treats a source and a destination configuration as the same clone only when their Id values are
 * equal; no other state of the configurations is compared.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.CloneComparer;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[InterceptorProxy()]
public sealed class ConcurrentReadOnlyConfigurationCloneComparer : ConcurrentObjectCloneComparer<IReadOnlyConfiguration>
{
  protected override bool CompareObjects(IReadOnlyConfiguration sourceObject, IReadOnlyConfiguration destinationObject)
  {
    Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
    Guard.ThrowIf.Argument.IsNull(destinationObject, nameof(destinationObject));
    return sourceObject.Id.Equals(destinationObject.Id);
  }
}
