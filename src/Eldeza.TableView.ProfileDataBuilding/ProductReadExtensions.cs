using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ViewDocuments;

namespace Eldeza.TableView.ProfileDataBuilding;

/// <summary>
/// Reads from the repository what the profile and template builders are given (written from the
/// callers in Eldeza.ExportViewToDwg.ExportDataBuilding, Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating and Eldeza.Editor.Basic.Reactors): a table view's profile product and that product's families.
/// </summary>
public static class ProductReadExtensions
{
    /// <summary>
    /// The product of the profile the table view names as its current one; false when it names
    /// none or that product cannot be read.
    /// </summary>
    public static bool TryGetTableViewProfileProduct(this IRepositoryReadAccess readAccess, IReadOnlyTableView tableView,
        [MaybeNullWhen(false)] out IReadOnlyProduct profileProduct)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(tableView);

        if (!tableView.TryGetPredefinedFacade<ICurrentTableViewProfile>(out var currentProfile))
        {
            profileProduct = null;
            return false;
        }

        return readAccess.TryGetProduct(currentProfile.ProfileProductId, out profileProduct);
    }

    /// <summary>
    /// The profile families of the product; false when it holds no profile.
    /// </summary>
    public static bool TryGetTableViewProfileBuildInput(this IReadOnlyProduct product,
        [MaybeNullWhen(false)] out TableViewProfileBuildInput input)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        var profile = product.GetPredefinedFacades<ITableViewProfile>().FirstOrDefault();
        if (profile is null)
        {
            input = null;
            return false;
        }

        input = new TableViewProfileBuildInput(profile,
            product.GetProductName(),
            product.GetPredefinedFacades<ITableViewColumnInfo>().ToList(),
            product.GetPredefinedFacades<ITableViewGroup>().ToList(),
            product.GetPredefinedFacades<ITableViewColumnReflection>().ToList(),
            product.GetPredefinedFacades<ITableViewFilter>().ToList(),
            product.GetPredefinedFacades<ITableViewFilterByFamily>().ToList(),
            product.GetPredefinedFacades<ITableViewFilterByPropertyCondition>().ToList(),
            product.GetPredefinedFacades<ITableViewFilterByPropertyExpression>().ToList(),
            product.GetPredefinedFacades<ITableViewFilterByReferencedObject>().ToList());
        return true;
    }

    /// <summary>
    /// The table template families of the product; false when it holds no template root (no
    /// template captured).
    /// </summary>
    public static bool TryGetTableTemplateBuildInput(this IReadOnlyProduct product,
        [MaybeNullWhen(false)] out TableTemplateBuildInput input)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        var roots = product.GetPredefinedFacades<ITableTemplate>().ToList();
        if (roots.Count == 0)
        {
            input = null;
            return false;
        }

        input = new TableTemplateBuildInput(roots,
            product.GetPredefinedFacades<ITableTemplateColumn>().ToList(),
            product.GetPredefinedFacades<ITableTemplateRow>().ToList(),
            product.GetPredefinedFacades<ITableTemplateCell>().ToList(),
            product.GetPredefinedFacades<ITableTemplateMergedRegion>().ToList(),
            product.GetPredefinedFacades<ITableTemplateTextStyle>().ToList());
        return true;
    }
}
