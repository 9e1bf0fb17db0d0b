namespace Eldeza.Api.Model;

/// <summary>
/// A built exchange model: the project it belongs to, its products in creation order and the
/// families they use.
/// </summary>
public interface IReadOnlyExchangeModel
{
    /// <summary>
    /// The project the model is built for.
    /// </summary>
    Guid ProjectId { get; }

    /// <summary>
    /// All products in creation order.
    /// </summary>
    IReadOnlyList<IReadOnlyExchangeProduct> Products { get; }

    /// <summary>
    /// The families of the new products and of the values set on any product's instances.
    /// </summary>
    IReadOnlyList<IExchangeFamilyDescription> FamilyDescriptions { get; }
}
