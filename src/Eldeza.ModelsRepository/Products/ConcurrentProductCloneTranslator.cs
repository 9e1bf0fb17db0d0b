/*
 * Translates a source repository object into its counterpart inside a destination product. It
 * keeps the source object's inner id but binds it to the destination product.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.CloneComparer;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.CodeConventions.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[InterceptorProxy()]
public sealed class ConcurrentProductCloneTranslator : ConcurrentObjectCloneTranslator<IReadOnlyProduct>
{
  protected override bool TryTranslateObject(IReadOnlyProduct destinationProduct,
    IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
  {
    Guard.ThrowIf.Argument.IsNull(sourceObject, nameof(sourceObject));
    Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));
    var productId = destinationProduct.ProductId;
    var objectId = sourceObject.Id.DataObjectId.Id;
    // The product part of the id comes from the destination and the object part from the source.
    // For example, object X of product A is looked up as object X of product B.
    var repositoryObjectId = new RepositoryObjectId(productId, objectId);
    return destinationProduct.GetObjectReflection().TryGetObject(repositoryObjectId, out translatedObject!);
  }
}
