/*
 * Bundles a construction product with its name, the places where it may be inserted and an
 * optional alignment. The required parts are checked once in the constructor, so the read-only
 * properties need no further checks. Alignment is taken as given and may be empty.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Commands.IfcModelConstructions;

public sealed class IfcModelConstructionCandidate
{
    public IfcModelConstructionCandidate(ProductId constructionProduct, string name, ConstantList<IfcModelConstructionInsertionTarget> insertionTargets, Optional<IfcModelConstructionAlignment> alignment)
    {
        // The product id must not be empty; the guard receives !IsEmpty() as its initialized
        // condition, and name is checked only for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!constructionProduct.IsEmpty(), nameof(constructionProduct));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsStructNotInitialized(insertionTargets.IsValid, nameof(insertionTargets));

        ConstructionProduct = constructionProduct;
        Name = name;
        InsertionTargets = insertionTargets;
        Alignment = alignment;
    }

    public ProductId ConstructionProduct { get; }
    public string Name { get; }
    public ConstantList<IfcModelConstructionInsertionTarget> InsertionTargets { get; }
    public Optional<IfcModelConstructionAlignment> Alignment { get; }
}
