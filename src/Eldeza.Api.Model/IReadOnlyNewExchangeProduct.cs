namespace Eldeza.Api.Model;

/// <summary>
/// A product the built exchange model creates.
/// </summary>
public interface IReadOnlyNewExchangeProduct : IReadOnlyExchangeProduct, IReadOnlyExchangePropertyContainer
{
    /// <summary>
    /// The families of the product.
    /// </summary>
    IReadOnlyCollection<IExchangeFamilyDescription> FamilyDescriptions { get; }

    /// <summary>
    /// The families taken off the product.
    /// </summary>
    IReadOnlyCollection<IExchangeFamilyDescription> ExcludedFamilyDescriptions { get; }
}
