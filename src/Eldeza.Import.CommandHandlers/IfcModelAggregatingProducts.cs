/*
 * Links IFC projects to the repository products that aggregate them, using an id parsed from the
 * IFC project's base64 GUID. TryGetIfcProjectId does the parsing. CanUpdateFromFile uses it to
 * check that an import file belongs to the IFC project being updated. Both lookup methods scan the
 * available products and match those whose IIfcModelAggregatingProduct facade carries the given
 * id.
 */
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Import.CommandHandlers;

internal static class IfcModelAggregatingProducts
{
    public static bool TryGetIfcProjectId(
        ImportIfcModelInfo importIfcModelInfo,
        out ImportedIfcProjectId ifcProjectId)
    {
        Guard.ThrowIf.Argument.IsNull(importIfcModelInfo);

        // A GUID that cannot be parsed as IFC base64 yields ImportedIfcProjectId.Empty and false.
        if (!IfcGuid.TryCreateFromBase64String(importIfcModelInfo.IfcProjectDto.IfcProjectGuid.Value, out var ifcProjectGuid))
        {
            ifcProjectId = ImportedIfcProjectId.Empty;
            return false;
        }

        ifcProjectId = new ImportedIfcProjectId(ifcProjectGuid);
        return true;
    }

    public static bool CanUpdateFromFile(
        ImportIfcModelInfo importIfcModelInfo,
        ImportedIfcProjectId updatedIfcProjectId,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(importIfcModelInfo);

        // Each failure returns exactly one message, distinguishing an unparsable GUID from a
        // mismatched project; errorMessages is null only on success.
        if (!TryGetIfcProjectId(importIfcModelInfo, out var importedIfcProjectId))
        {
            errorMessages = new[] { Resources.Strings.InvalidIfcProjectGuidFailsUpdate };
            return false;
        }

        if (!importedIfcProjectId.Equals(updatedIfcProjectId))
        {
            errorMessages = new[] { Resources.Strings.ProductDoesNotMatchIfcModel };
            return false;
        }

        errorMessages = null;
        return true;
    }

    /// <summary>
    /// The result is materialized eagerly; writable products are viewed read-only only to test the
    /// match.
    /// </summary>
    public static ConstantList<IProduct> GetAggregatingProductsForProject(
        RepositoryWriteAccess writeAccess,
        ImportedIfcProjectId ifcProjectId) =>
        writeAccess
            .GetProducts(ObjectAccessStrategy.Available)
            .Where(product => IsAggregatingProductForProject(product.AsReadOnly(), ifcProjectId))
            .ToConstantList();

    public static bool TryGetFirstAggregatingProductForProject(
        IRepositoryReadAccess readAccess,
        ImportedIfcProjectId ifcProjectId,
        [MaybeNullWhen(false)] out IReadOnlyProduct aggregatingProduct)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // Returns the first match in repository enumeration order and ignores any further products
        // aggregating the same project.
        foreach (var product in readAccess.GetProducts(ObjectAccessStrategy.Available))
        {
            if (IsAggregatingProductForProject(product, ifcProjectId))
            {
                aggregatingProduct = product;
                return true;
            }
        }

        aggregatingProduct = null;
        return false;
    }

    private static bool IsAggregatingProductForProject(
        IReadOnlyProduct product,
        ImportedIfcProjectId ifcProjectId)
    {
        // Products without the aggregating facade never match, whatever their other data.
        if (product.TryGetPredefinedFacade<IIfcModelAggregatingProduct>(out var aggregatingProduct))
        {
            return aggregatingProduct.AggregatedIfcProjectId.Equals(ifcProjectId);
        }

        return false;
    }
}
