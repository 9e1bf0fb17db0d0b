using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// A construction an object or an instance may be mapped to.
/// </summary>
public interface IConstructionMappingCandidate
{
    /// <summary>
    /// The candidate construction.
    /// </summary>
    ProductInstanceId ConstructionId { get; }

    /// <summary>
    /// Whether the construction holds a mapped instance of the same product.
    /// </summary>
    bool HasMappedInstanceOfSameProduct { get; }
}
