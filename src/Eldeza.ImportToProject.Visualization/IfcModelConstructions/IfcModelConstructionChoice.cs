/*
 * Represents the dialog's result as exactly one of three kinds: import without constructions,
 * create the constructions from the file, or place them on an existing root product with an
 * optional insertion instance. Instances come only from the three factories. The product and the
 * insertion target are meaningful only for the existing-root kind. ToRootSource maps the kind to
 * the import command's root source. Because this is a record, its equality compares these private
 * fields too.
 */
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// The imported-file-root target chosen in the construction dialog.
/// </summary>
public sealed record IfcModelConstructionChoice
{
    private enum ChoiceKind
    {
        WithoutConstructions,
        CreatedFromFile,
        OnExistingRoot
    }

    private readonly ChoiceKind _kind;
    private readonly ProductId _existingRootProduct;
    private readonly Optional<ProductInstanceId> _insertionTarget;

    private IfcModelConstructionChoice(
        ChoiceKind kind,
        ProductId existingRootProduct,
        Optional<ProductInstanceId> insertionTarget)
    {
        _kind = kind;
        _existingRootProduct = existingRootProduct;
        _insertionTarget = insertionTarget;
    }

    private bool IsCreatedFromFile => _kind == ChoiceKind.CreatedFromFile;

    public static IfcModelConstructionChoice WithoutConstructions() =>
        new IfcModelConstructionChoice(ChoiceKind.WithoutConstructions, default, Optional<ProductInstanceId>.None);

    public static IfcModelConstructionChoice CreatedFromFile() =>
        new IfcModelConstructionChoice(ChoiceKind.CreatedFromFile, default, Optional<ProductInstanceId>.None);

    public static IfcModelConstructionChoice OnExisting(
        ProductId rootProduct,
        Optional<ProductInstanceId> insertionTarget)
    {
        // Rejects an empty product id, so an existing-root choice always carries a real product.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!rootProduct.IsEmpty());

        return new IfcModelConstructionChoice(ChoiceKind.OnExistingRoot, rootProduct, insertionTarget);
    }

    public bool TryGetExistingRoot(out ProductId rootProduct, out Optional<ProductInstanceId> insertionTarget)
    {
        // The out values are assigned even when the method returns false; for the other two kinds
        // they hold the default product and None.
        rootProduct = _existingRootProduct;
        insertionTarget = _insertionTarget;
        return _kind == ChoiceKind.OnExistingRoot;
    }

    public Optional<IfcModelConstructionRootSource> ToRootSource()
    {
        if (TryGetExistingRoot(out ProductId existingRootProduct, out _))
        {
            return IfcModelConstructionRootSource.Existing(existingRootProduct);
        }

        // The without-constructions kind yields None, meaning the caller gets no root source at
        // all.
        return IsCreatedFromFile ? IfcModelConstructionRootSource.CreatedFromFile() : Optional<IfcModelConstructionRootSource>.None;
    }
}
