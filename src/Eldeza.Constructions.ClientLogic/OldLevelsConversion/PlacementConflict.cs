/*
 * Records a product whose placement origins disagree, together with the construction it concerns
 * and the origins on each side. Describe picks one of three messages. The first is used when the
 * prevailing and first disagreeing origin are the same object, so the disagreement is inside that
 * one product. The second is used when neither origin is the product itself, so nested products
 * disagree. Otherwise the product's own placement differs from one origin.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal sealed class PlacementConflict
{
    internal PlacementConflict(ProposedProduct product, ProposedConstruction top, ProposedProduct prevailingOrigin,
                               ProposedProduct firstDisagreeingOrigin,
                               ConstantList<ProposedProduct> disagreeingOrigins)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(top, nameof(top));
        Guard.ThrowIf.Argument.IsNull(prevailingOrigin, nameof(prevailingOrigin));
        Guard.ThrowIf.Argument.IsNull(firstDisagreeingOrigin, nameof(firstDisagreeingOrigin));
        // ConstantList is a struct, so the check looks for a default, uninitialized value rather
        // than null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(disagreeingOrigins.IsValid, nameof(disagreeingOrigins));

        Product = product;
        Top = top;
        PrevailingOrigin = prevailingOrigin;
        FirstDisagreeingOrigin = firstDisagreeingOrigin;
        DisagreeingOrigins = disagreeingOrigins;
    }

    internal ProposedProduct Product { get; }

    internal ProposedConstruction Top { get; }

    private ProposedProduct PrevailingOrigin { get; }

    private ProposedProduct FirstDisagreeingOrigin { get; }

    internal ConstantList<ProposedProduct> DisagreeingOrigins { get; }

    internal string Describe()
    {
        // Reference identity, not name equality, chooses the message, so distinct products with
        // equal names still take the later branches.
        if (ReferenceEquals(PrevailingOrigin, FirstDisagreeingOrigin))
        {
            return Resources.Strings.BuildingsPlacedApartInProduct(PrevailingOrigin.Name);
        }
        return !ReferenceEquals(PrevailingOrigin, Product) && !ReferenceEquals(FirstDisagreeingOrigin, Product)
            ? Resources.Strings.BuildingsOfNestedProductsPlacedApart(Product.Name, PrevailingOrigin.Name,
                                                                     FirstDisagreeingOrigin.Name)
            : Resources.Strings.BuildingPlacedDifferently(PrevailingOrigin.Name, FirstDisagreeingOrigin.Name);
    }
}
