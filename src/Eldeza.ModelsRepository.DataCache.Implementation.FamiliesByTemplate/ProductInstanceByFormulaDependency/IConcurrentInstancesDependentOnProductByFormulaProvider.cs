using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;

/// <summary>
/// Gives the instances to update when products change.
/// </summary>
internal interface IConcurrentInstancesDependentOnProductByFormulaProvider : IConcurrentInstancesDependentByFormulaProvider<ProductId>
{
}
