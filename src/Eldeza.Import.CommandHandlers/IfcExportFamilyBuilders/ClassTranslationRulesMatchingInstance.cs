/*
 * Pairs one read-only product instance with a constant list of IFC mapping class translation
 * rules. The constructor checks the instance for null and the list through its IsValid flag, and
 * then both stay fixed in get-only properties.
 */
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed class ClassTranslationRulesMatchingInstance
{
   public ClassTranslationRulesMatchingInstance(IReadOnlyProductInstance instance, ConstantList<IIfcMappingClassTranslationRule> rules)
   {
      Guard.ThrowIf.Argument.IsNull(instance);
      Guard.ThrowIf.Argument.IsStructNotInitialized(rules.IsValid, nameof(rules));

      Instance = instance;
      Rules = rules;
   }


   #region Public properties

   public IReadOnlyProductInstance Instance { get; }

   public ConstantList<IIfcMappingClassTranslationRule> Rules { get; }

   #endregion
}
