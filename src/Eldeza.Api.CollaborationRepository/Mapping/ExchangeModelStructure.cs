/*
 * Takes one snapshot of an exchange model: its project id, all its products, the products split by
 * kind into new, existing and linear lists, and its family descriptions.
 */
using Eldeza.Api.Model;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ExchangeModelStructure
{
    /// <summary>
    /// Private, so Create is the only way to build one, and every list in it comes from the same
    /// model.
    /// </summary>
    private ExchangeModelStructure(
        Guid projectId,
        ConstantList<IReadOnlyExchangeProduct> products,
        ConstantList<IReadOnlyNewExchangeProduct> newProducts,
        ConstantList<IReadOnlyExistingExchangeProduct> existingProducts,
        ConstantList<IReadOnlyExchangeLinearProduct> linearProducts,
        ConstantList<IExchangeFamilyDescription> familyDescriptions)
    {
        ProjectId = projectId;
        Products = products;
        NewProducts = newProducts;
        ExistingProducts = existingProducts;
        LinearProducts = linearProducts;
        FamilyDescriptions = familyDescriptions;
    }

    public Guid ProjectId { get; }

    public ConstantList<IReadOnlyExchangeProduct> Products { get; }

    public ConstantList<IReadOnlyNewExchangeProduct> NewProducts { get; }

    public ConstantList<IReadOnlyExistingExchangeProduct> ExistingProducts { get; }

    public ConstantList<IReadOnlyExchangeLinearProduct> LinearProducts { get; }

    public ConstantList<IExchangeFamilyDescription> FamilyDescriptions { get; }

    /// <summary>
    /// Distinct drops the appended description when the model already lists an equal one, e.g.
    /// model descriptions [A, P] plus P give [A, P], not [A, P, P].
    /// </summary>
    public static ExchangeModelStructure Create(IReadOnlyExchangeModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        // Products is read once and each list is filtered from it; OfType keeps order and tests
        // each interface separately, so a product implementing several of them appears in each
        // matching list, and one implementing none appears only in Products.
        IReadOnlyList<IReadOnlyExchangeProduct> products = model.Products;

        // The project assignment family is always included, whether or not a product uses it.
        return new ExchangeModelStructure(
            model.ProjectId,
            products.ToConstantList(),
            products.OfType<IReadOnlyNewExchangeProduct>().ToConstantList(),
            products.OfType<IReadOnlyExistingExchangeProduct>().ToConstantList(),
            products.OfType<IReadOnlyExchangeLinearProduct>().ToConstantList(),
            model.FamilyDescriptions
                .Append(ProjectAssignment.FamilyDescription)
                .Distinct()
                .ToConstantList());
    }
}
