/*
 * Restores a deprecated product by removing all of its deprecated predefined families. With the
 * WithNested strategy it also restores every deprecated product nested under it. Those products
 * are collected in one preorder traversal before any of them is opened, then each is opened in
 * deprecated mode and restored the same way.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.CodeConventions.Attributes;
using System;
using System.Collections.Generic;
using static Eldeza.ModelsRepository.Products.ProductInstanceCompositionReadExtensions;

namespace Eldeza.ModelsRepository.Products;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[InterceptorProxy]
internal sealed class ConcurrentProductRestorer : ConcurrentSpecificDeprecatableRestorerBase<IProduct>
{
  private readonly IProductTraverser _productTraverser;

  public ConcurrentProductRestorer(IProductTraverser productTraverser)
  {
    Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));
    _productTraverser = productTraverser;
  }

  protected override void Restore(ICloningRepositoryAccess access, IProduct product,
    DeprecatableRestoringStrategy restoringStrategy = DeprecatableRestoringStrategy.WithNested)
  {
    Guard.ThrowIf.Argument.IsNull(access, nameof(access));
    Guard.ThrowIf.Argument.IsNull(product, nameof(product));

    // The current product is restored before the strategy is examined. An unknown strategy still
    // throws, but only after this product has already been changed.
    RestoreProduct(product);

    switch (restoringStrategy)
    {
      case DeprecatableRestoringStrategy.OnlyCurrent:
        return;
      case DeprecatableRestoringStrategy.WithNested:
        var nestedProductIds = GetDeprecatedNestedProductIds(product);
        RestoreNestedProductsIfNeed(access, nestedProductIds);
        break;
      default: throw new ArgumentOutOfRangeException(nameof(restoringStrategy), restoringStrategy, null);
    }
  }

  private static void RestoreProduct(IProduct product)
  {
    // Loops until no deprecated family remains, so a product that carries several such families is
    // fully cleared.
    while (product.TryGetPredefinedFamily(out ProductPredefinedFamily<IDeprecatedObject> deprecatedFamily))
    {
      product.TryRemoveFamily(deprecatedFamily);
    }
  }

  private static void RestoreNestedProductsIfNeed(ICloningRepositoryAccess writeAccess,
    ConstantSet<ProductId> nestedProductIds)
  {
    foreach (var nestedProductId in nestedProductIds)
    {
      // Deprecated access is requested because the nested products were collected while they were
      // still deprecated. If one cannot be opened the method throws, and the products restored
      // before it stay changed.
      if (!writeAccess.TryGetObject(nestedProductId.AsUntyped(), out IProduct nestedProduct, ObjectAccessStrategy.Deprecated))
      {
        throw new InvalidOperationException($"Can't open product by {nestedProductId}");
      }
      RestoreProduct(nestedProduct);
    }
  }

  private ConstantSet<ProductId> GetDeprecatedNestedProductIds(IProduct product)
  {
    var nestedDeprecatedProducts = ConstantSet.CreateBuilder<ProductId>();
    var visitedProducts = new HashSet<ProductId>();
    _productTraverser.PreorderTraversal(product.AsReadOnly(), productInstanceComposition =>
    {
      // The root node is visited without being recorded, because it is restored separately.
      if (productInstanceComposition.Id.Equals(product.Id.AsUntyped()))
      {
        return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
      }
      var readOnlyProduct = productInstanceComposition.GetProduct();
      // A product reached through several paths is handled only once. Later encounters skip it and
      // its subtree, which also avoids walking shared subtrees again.
      if (!visitedProducts.Add(readOnlyProduct.Id))
      {
        return PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes;
      }
      if (readOnlyProduct.Deprecated)
      {
        nestedDeprecatedProducts.Add(readOnlyProduct.Id);
      }
      return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
    });
    return nestedDeprecatedProducts.MoveToConstant();
  }
}
