using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions;

/// <summary>
/// A place in the construction tree a new root brings: the new root itself, or a construction
/// instance inside the new root's product.
/// </summary>
public readonly record struct NewTreePlace
{
    private readonly ProductInstanceId _idInNewRootProduct;

    private NewTreePlace(ProductInstanceId idInNewRootProduct)
    {
        _idInNewRootProduct = idInNewRootProduct;
        IsValid = true;
    }

    /// <summary>
    /// The new root construction itself.
    /// </summary>
    public static NewTreePlace NewRoot { get; } = new(ProductInstanceId.Empty);

    /// <summary>
    /// False for the default value only.
    /// </summary>
    public bool IsValid { get; }

    /// <summary>
    /// The place of a construction instance inside the new root's product.
    /// </summary>
    public static NewTreePlace InNewRoot(ProductInstanceId idInNewRootProduct)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(idInNewRootProduct.IsValid, nameof(idInNewRootProduct));

        return new NewTreePlace(idInNewRootProduct);
    }

    /// <summary>
    /// False for the new root itself.
    /// </summary>
    public bool TryGetIdInNewRootProduct(out ProductInstanceId idInNewRootProduct)
    {
        idInNewRootProduct = _idInNewRootProduct;
        return _idInNewRootProduct.IsValid;
    }
}
