/*
 * Translates a source repository object into the matching object inside a destination
 * configuration. It looks up the source object's DataObjectId in the configuration's object
 * reflection.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[InterceptorProxy()]
public sealed class ConcurrentConfigurationCloneTranslator : ConcurrentObjectCloneTranslator<IReadOnlyConfiguration>
{
  protected override bool TryTranslateObject(IReadOnlyConfiguration destinationProduct,
    IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
  {
    Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));
    Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
    // Returns false when the configuration holds no object with that id. In that case the out
    // value must not be used, as MaybeNullWhen(false) marks.
    return destinationProduct.GetObjectReflection().TryGetObject(sourceObject.Id.DataObjectId, out translatedObject!);
  }
}
