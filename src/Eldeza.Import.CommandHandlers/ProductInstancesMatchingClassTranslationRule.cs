using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers
{
    /// <summary>
    /// Record of product instances that matched to one rule.
    /// </summary>
    /// <param name="Rule">Rule that matched to product instance.</param>
    /// <param name="Instances">Instances that matched to rule.</param>
    internal sealed record ProductInstancesMatchingClassTranslationRule(
                                                                        IIfcMappingClassTranslationRule Rule,
                                                                        ConstantList<IReadOnlyProductInstance>
                                                                            Instances);
}
