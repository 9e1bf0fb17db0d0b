namespace Eldeza.Editor.Basic.Events.Product;

/// <summary>
/// The outcome of deprecating a product.
/// </summary>
public enum ProductDeprecateState
{
    Deleted,
    InstancesInOtherProductsExist
}
