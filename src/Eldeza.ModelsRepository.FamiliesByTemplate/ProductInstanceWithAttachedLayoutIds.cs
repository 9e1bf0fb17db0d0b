namespace Eldeza.ModelsRepository.FamiliesByTemplate;
using Eldeza.ModelsRepository.DataProvider;
/// <summary>
/// Pair of product instance ID and matching layout ID to it.
/// </summary>
/// <param name="ProductInstanceId">Product instance ID.</param>
/// <param name="MatchedLayoutId">Matching layout ID.</param>
public readonly record struct ProductInstanceWithAttachedLayoutIds(ProductInstanceId ProductInstanceId, ProductInstanceId MatchedLayoutId);
