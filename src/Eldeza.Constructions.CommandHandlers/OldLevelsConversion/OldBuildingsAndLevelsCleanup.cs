/*
 * Removes old building and level instances that converted constructions have replaced, reports
 * what was lost or left unconverted, and marks old building and level products that are left
 * unused as deprecated. RemoveReplacedInstances goes through each replacement. For every distinct
 * old product it reports the plain objects nested inside it, and then it removes the old instance
 * from its owner. It finishes by calling
 * ReportNotReplacedInstancesAndDeprecateNotInsertedProducts, which can also be called on its own.
 * That method records each old building or level still nested in the given products and reports it
 * as not converted. It then deprecates every old building or level product in the repository whose
 * id was not recorded. One OldOrNewConstructionKindCache is shared by all steps, so each product's
 * kind is computed only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
  internal static class OldBuildingsAndLevelsCleanup
  {
    internal static void RemoveReplacedInstances(
      RepositoryWriteAccess writeAccess,
      ReadOnlyList<IProduct> productsContainingOldBuildingsOrLevels,
      ConvertedConstructions constructions,
      OldOrNewConstructionKindCache productKinds,
      ConversionSummary summary)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(
        productsContainingOldBuildingsOrLevels.IsValid,
        nameof(productsContainingOldBuildingsOrLevels));
      Guard.ThrowIf.Argument.IsNull(constructions, nameof(constructions));
      Guard.ThrowIf.Argument.IsNull(productKinds, nameof(productKinds));
      Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
      // Ensures the nested objects of each old product are reported only once. For example, if
      // three instances of the same old level are replaced, the messages for that level appear
      // once, but all three instances are still removed.
      var oldProductsWithReportedInstances = new HashSet<ProductId>();
      foreach (ConvertedConstructions.OldInstanceReplacement replacement in constructions.OldInstanceReplacements)
      {
        IReadOnlyProduct oldProduct = replacement.OldInstance.Product.AsReadOnly();
        // HashSet.Add returns false for an id that was already seen, which skips the repeated
        // report.
        if (oldProductsWithReportedInstances.Add(oldProduct.Id))
        {
          ReportObjectsInsideOldBuildingOrLevel(oldProduct, productKinds, summary);
        }
        replacement.Owner.RemoveProductInstance(replacement.OldInstance);
      }
      // This runs after the removals, so the old instances still nested in the given products are
      // exactly the ones that were not replaced.
      ReportNotReplacedInstancesAndDeprecateNotInsertedProducts(
        writeAccess,
        productsContainingOldBuildingsOrLevels,
        productKinds,
        summary);
    }
    internal static void ReportNotReplacedInstancesAndDeprecateNotInsertedProducts(
      RepositoryWriteAccess writeAccess,
      ReadOnlyList<IProduct> productsContainingOldBuildingsOrLevels,
      OldOrNewConstructionKindCache productKinds,
      ConversionSummary summary)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(
        productsContainingOldBuildingsOrLevels.IsValid,
        nameof(productsContainingOldBuildingsOrLevels));
      Guard.ThrowIf.Argument.IsNull(productKinds, nameof(productKinds));
      Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));
      // Collects the ids of old products that are still nested in some given product. The
      // deprecation step skips these ids.
      var insertedOldProducts = new HashSet<ProductId>();
      foreach (IProduct product in productsContainingOldBuildingsOrLevels)
      {
        ReportNotReplacedInstances(product, insertedOldProducts, productKinds, summary);
      }
      MarkNotInsertedOldProductsDeprecated(writeAccess, insertedOldProducts, productKinds);
    }

    private static void ReportObjectsInsideOldBuildingOrLevel(
      IReadOnlyProduct oldProduct,
      OldOrNewConstructionKindCache productKinds,
      ConversionSummary summary)
    {
      foreach (IReadOnlyProductInstance subInstance in oldProduct.NestedInstances)
      {
        // Only objects of kind Other are reported as disappearing. Nested old buildings, old
        // levels and new constructions are not listed.
        if (productKinds.GetKind(subInstance.Product) == OldOrNewConstructionKind.Other)
        {
          summary.AddEvenIfProductDeprecated(
            Strings.ObjectsInsideOldBuildingsAndLevelsDisappeared,
            oldProduct,
            subInstance.GetProductInstanceName());
        }
      }
    }
    private static void ReportNotReplacedInstances(
      IProduct product,
      HashSet<ProductId> insertedOldProducts,
      OldOrNewConstructionKindCache productKinds,
      ConversionSummary summary)
    {
      IReadOnlyProduct readOnlyProduct = product.AsReadOnly();
      foreach (IReadOnlyProductInstance instance in readOnlyProduct.NestedInstances)
      {
        OldOrNewConstructionKind instanceKind = productKinds.GetKind(instance.Product);
        // When an old building or level is still nested here, it is both recorded as in use and
        // reported as not converted.
        if (OldOrNewConstructionKinds.IsOldBuildingOrLevel(instanceKind))
        {
          insertedOldProducts.Add(instance.Product.Id);
          summary.Add(
            Strings.OldInstancesNotConverted,
            readOnlyProduct,
            GetOldInstanceName(instance, instanceKind));
        }
      }
    }
    private static void MarkNotInsertedOldProductsDeprecated(
      RepositoryWriteAccess writeAccess,
      Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<ProductId> insertedOldProducts,
      OldOrNewConstructionKindCache productKinds)
    {
      // Products are fetched for update because matching products are modified inside the loop.
      var allProducts = writeAccess.GetProducts(ObjectAccessStrategy.ForUpdate);
      foreach (IProduct product in allProducts.ToReadOnly())
      {
        // An old product is deprecated only when none of the scanned products still contains an
        // instance of it.
        bool isNotReplaced = !insertedOldProducts.Contains(product.Id);
        if (isNotReplaced && productKinds.IsOldBuildingOrLevel(product.AsReadOnly()))
        {
          // Gives the product the IDeprecatedObject family, which is how it is marked deprecated.
          product.GetOrAddFamily<IDeprecatedObject>();
        }
      }
    }

    /// <summary>
    /// Produces a display name from the building or level facade. If that name is null or empty, it
    /// falls back to the instance name; for example, a level with LevelName "" is reported under
    /// its instance name.
    /// </summary>
    private static string GetOldInstanceName(IReadOnlyProductInstance instance, OldOrNewConstructionKind kind)
    {
      string name;
      switch (kind)
      {
        case OldOrNewConstructionKind.OldBuilding:
          name = instance.GetPredefinedFacadeOrThrow<IBuilding>().BuildingName;
          break;
        case OldOrNewConstructionKind.OldLevel:
          name = instance.GetPredefinedFacadeOrThrow<ILevel>().LevelName;
          break;
        // Callers pass only kinds for which IsOldBuildingOrLevel is true, so these cases mean that
        // precondition was broken.
        case OldOrNewConstructionKind.NewConstruction:
        case OldOrNewConstructionKind.Other:
          throw new InvalidOperationException("The instance is an old building or level");
        default:
          throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(OldOrNewConstructionKind));
      }
      return string.IsNullOrEmpty(name) ? instance.GetProductInstanceName() : name;
    }
  }
}
