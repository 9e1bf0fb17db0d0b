using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;

/// <summary>
/// Gives the instances to update when product instances change.
/// </summary>
internal interface IConcurrentInstancesDependentOnProductInstanceByFormulaProvider : IConcurrentInstancesDependentByFormulaProvider<ProductInstanceId>
{
}
