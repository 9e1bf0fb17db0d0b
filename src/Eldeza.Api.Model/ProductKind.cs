namespace Eldeza.Api.Model;

/// <summary>
/// The kind of a new product, kept when the model is written so that reading it back creates the
/// same kind of product.
/// </summary>
public enum ProductKind
{
    /// <summary>
    /// A product of no particular kind.
    /// </summary>
    Default,

    /// <summary>
    /// A system product.
    /// </summary>
    System,

    /// <summary>
    /// A linear product.
    /// </summary>
    Linear
}
