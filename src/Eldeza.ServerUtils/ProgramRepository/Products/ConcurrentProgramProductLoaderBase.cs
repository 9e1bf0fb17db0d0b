/*
 * Base for loaders that read the products of one named repository file. LoadData asks the import
 * helper to open the file and run ProductSelector on its read connection. The selector offers each
 * product to the shared product provider and collects the ids of those it accepts. Those ids come
 * back as LoadedData, or LoadedData.Empty when the helper cannot read the file. Subclasses supply
 * only RepositoryName.
 */
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.ImportToProject;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ServerUtils.ProgramRepository.Families;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

internal abstract class ConcurrentProgramProductLoaderBase : IConcurrentRepositoryLoader
{
    private readonly IConcurrentImportToProjectRepositoryHelper _importHelper;
    private readonly IConcurrentReadWriteProgramProductProvider _productDataProvider;

    protected ConcurrentProgramProductLoaderBase(IConcurrentImportToProjectRepositoryHelper importHelper, IConcurrentReadWriteProgramProductProvider productDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productDataProvider);
        Guard.ThrowIf.Argument.IsNull(importHelper);

        _importHelper = importHelper;
        _productDataProvider = productDataProvider;
    }

    public abstract string RepositoryName { get; }

    public LoadedData LoadData(string repositoryPath)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryPath);

        if (_importHelper.TryGetObjectsFromRepository<ModelId>(repositoryPath, ProductSelector, out var productIds))
        {
            return LoadedData.CreateFromProducts(productIds);
        }

        return LoadedData.Empty;
    }

    private ConstantList<ModelId> ProductSelector(IRepositoryReadAccess readConnection)
    {
        var products = readConnection.GetProducts().ToReadOnly();

        // The capacity is the product count, an upper bound, since rejected products add no id.
        var modelIds = ConstantList.CreateBuilder<ModelId>(products.Count);

        foreach (var product in products)
        {
            // Only products the provider accepts are reported. One rejected by TryAdd is left out
            // of the ids and so is never mapped to this repository.
            if (_productDataProvider.TryAdd(product))
            {
                modelIds.Add(product.ProductId);
            }
        }

        var value = modelIds.MoveToConstant();

        return value;
    }
}
