/*
 * Records where the root of a construction tree comes from: either an existing product, whose id
 * is kept, or a root created from the file, which carries no product.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.Commands.IfcModelConstructions;

public sealed class IfcModelConstructionRootSource
{
    private readonly SourceKind _kind;
    private readonly ProductId _existingRootProduct;

    private IfcModelConstructionRootSource(SourceKind kind, ProductId existingRootProduct)
    {
        _kind = kind;
        _existingRootProduct = existingRootProduct;
    }

    public bool IsCreatedFromFile => _kind == SourceKind.CreatedFromFile;

    public static IfcModelConstructionRootSource Existing(ProductId rootProduct)
    {
        // An existing root needs a non-empty product id.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!rootProduct.IsEmpty(), nameof(rootProduct));

        return new(SourceKind.ExistingRoot, rootProduct);
    }

    public static IfcModelConstructionRootSource CreatedFromFile() => new(SourceKind.CreatedFromFile, existingRootProduct: default);

    public bool TryGetExistingRootProduct(out ProductId rootProduct)
    {
        // The out value is always assigned; for a file-created root it is the default ProductId
        // and the method returns false.
        rootProduct = _existingRootProduct;

        return _kind == SourceKind.ExistingRoot;
    }

    private enum SourceKind
    {
        ExistingRoot,
        CreatedFromFile,
    }
}
