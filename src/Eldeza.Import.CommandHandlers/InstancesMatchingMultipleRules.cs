using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers
{
    /// <summary>
    /// Record of rules that matched to one product.
    /// </summary>
    /// <param name="Rules">Rules that matched to product instances.</param>
    /// <param name="Instances">Instances that matched to rules.</param>
    internal sealed record InstancesMatchingMultipleRules(
                                                          ConstantList<IIfcMappingClassTranslationRule> Rules,
                                                          ConstantList<IReadOnlyProductInstance> Instances);
}
