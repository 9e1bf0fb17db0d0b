/*
 * Declares matching the class translation rules of a mapping profile against product instances.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.ModelsRepository.Products;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.Import.Commands;
using Eldeza.Functional;
using Eldeza.Import.CommandHandlers;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IInstanceClassTranslationRuleMatcher
    {
        /// <summary>
        /// Returns the rules matching the instance itself, as one result object.
        /// </summary>
        ClassTranslationRulesMatchingInstance GetMatchingRules(IIfcMappingProfile mappingProfile, IReadOnlyProductInstance instance);

        /// <summary>
        /// Separately answers whether any descendant of the instance has matches, without returning
        /// them.
        /// </summary>
        bool HasMatchedDescendants(IIfcMappingProfile mappingProfile, IReadOnlyProductInstance instance);
    }
}
