using System.Collections.Generic;
using System.Linq;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProductCategorization;
using Eldeza.ProductCategorization.Data;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Eldeza.ModelsRepository.Connection.ObjectAccessStrategy;
using static Prisarix.Collections.WriteProtected.Constant.List.ConstantList;
using static Prisarix.Collections.WriteProtected.Constant.List.ConstantListExtensions;
using InstanceId = Eldeza.ModelsRepository.DataProvider.InstanceId;
using ProductId = Eldeza.ModelsRepository.DataProvider.ProductId;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

/// <summary>
/// Designed to select repository objects, applicable for import to project operation.
/// </summary>
internal static class RepositoryObjectsSelector
{
    /// <summary>
    /// Selects products, which are applicable for import to the Eldeza project (design) from the <paramref name="connection"/>'s repository.
    /// </summary>
    /// <remarks>
    /// Be careful to choose filtering criteria to select only needed products. It should be not too fine,
    /// but it also should exclude products, which are not suitable for import.
    /// </remarks>
    public static ConstantList<ImportedRepositoryObjectDescription> SelectProducts(
        IRepositoryReadConnection connection, 
        IConcurrentProductCategoryHierarchyProvider categoryHierarchyProvider)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        Guard.ThrowIf.Argument.IsNull(categoryHierarchyProvider);

        // The builder is filled once and then handed off by MoveToConstant, so it must not be used
        // after the return.
        var selectedProductDescriptions = ConstantList.CreateBuilder<ImportedRepositoryObjectDescription>();
        // Products are listed through the same access strategy that the other lookups in this
        // class use.
        foreach (var productDescription in connection.GetProducts(Available))
        {
            // It really seems to be a hacky way, which directly checks presence of predefined families
            // in lieu of measuring of appropriate filter that excludes such products in advance.
            if (IsProductForbiddenToDirectImport(productDescription))
                continue;

            // The category hierarchy is worked out from the product's categorization data together
            // with its count of nested instances, so two products with the same data but different
            // nesting can fall into different categories.
            var productCategorizationData = new ProductCategorizationDataFromProduct(productDescription);
            var categoryHierarchy = categoryHierarchyProvider.GetProductHierarchy(
                productCategorizationData, 
                productDescription.NestedInstances.Count());

            // Each entry keeps the product's untyped id, so its typed product id has to be rebuilt
            // from that untyped id when it is looked up again.
            selectedProductDescriptions.Add(new ImportedRepositoryObjectDescription(
                name: productDescription.GetProductName(), 
                id: productDescription.Id.AsUntyped(), 
                categories: categoryHierarchy.Hierarchy.AsReadOnly()));
        }

        return selectedProductDescriptions.MoveToConstant();
    }

    /// <summary>
    /// Selects custom families, which are applicable for import to the Eldeza project (design) from the <paramref name="connection"/>'s repository.
    /// </summary>
    public static ConstantList<ImportedRepositoryObjectDescription> SelectCustomFamilies(
        IRepositoryReadConnection connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);

        // Custom families always get an empty category list, because no hierarchy is looked up for
        // them.
        return connection.CustomFamilyDescriptions.ToConstantList(
            description => new ImportedRepositoryObjectDescription(
                ((IFamilyDescription)description).Name, 
                description.Id, 
                new List<CategoryName>()));
    }

    /// <summary>
    /// Retrieves objects, represented by <paramref name="sourceObjectsIds"/>,
    /// which exist in <paramref name="sourceRepositoryConnection"/>'s repository.
    /// </summary>
    /// <typeparam name="TObject">Requested type of objects.</typeparam>
    public static IEnumerable<TObject> Select<TObject>(
        this ICloningRepositoryReadAccess sourceRepositoryConnection, 
        ConstantList<InstanceId> sourceObjectsIds)
        where TObject: class, IReadOnlyRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(sourceRepositoryConnection);
        // A default, uninitialized ConstantList is rejected here; a valid list that is empty
        // simply yields nothing.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjectsIds.IsValid);

        // This is a lazy iterator, so the guards above only run on the first MoveNext, and each
        // enumeration queries the repository again.
        foreach (var sourceObjectId in sourceObjectsIds)
        {
            // Ids that are missing from the repository, or that hold an object of another type,
            // are skipped without any error, so the result can be shorter than the input.
            if (sourceRepositoryConnection.TryGetObject<TObject>(sourceObjectId, out var sourceObject, Available))
            {
                yield return sourceObject;
            }
        }
    }

    /// <summary>
    /// Adds every <paramref name="sourceObjectsIds"/> to companion products instances ids which
    /// are resolved by <paramref name="sourceConnection"/> and <paramref name="companionProductsAggregator"/>.
    /// </summary>
    public static ConstantList<InstanceId> ExtendWithCompanionProducts(
        IRepositoryReadConnection sourceConnection,
        ConstantList<InstanceId> sourceObjectsIds,
        IConcurrentImportCompanionProductsAggregator companionProductsAggregator)
    {
        Guard.ThrowIf.Argument.IsNull(sourceConnection);
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjectsIds.IsValid);
        Guard.ThrowIf.Argument.IsNull(companionProductsAggregator);

        // The HashSet removes duplicates when a companion is also a source id or is shared by
        // several products, but it does not keep the input order in the result.
        var extended = new HashSet<InstanceId>();
        foreach (var sourceObjectId in sourceObjectsIds)
        {
            // Every source id is kept even when it is not a product, for example a custom family.
            extended.Add(sourceObjectId);
            // The untyped id is wrapped as a product id; if the lookup fails, no companions are
            // added for that id.
            if (sourceConnection.TryGetProduct(new ProductId(sourceObjectId), out var product, Available))
            {
                foreach (var companionProductId in companionProductsAggregator.GetCompanionProducts(sourceConnection, product))
                {
                    extended.Add(companionProductId.AsUntyped());
                }
            }
        }

        return extended.ToConstantList();
    }

    /// <summary>
    /// Products that contain predefined hidden families are left out of the selectable list.
    /// </summary>
    static bool IsProductForbiddenToDirectImport(IReadOnlyProduct product)
    {
        return product.ContainsPredefinedFamilies<IHiddenProduct>();
    }
}
