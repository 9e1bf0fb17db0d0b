/*
 * Declares how user-facing message strings are built for two kinds of class translation rule
 * conflicts.
 */
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.Import.CommandHandlers;

namespace Eldeza.Import.CommandHandlers
{
    internal interface IInstanceClassTranslationRuleMessageCreator
    {
        /// <summary>
        /// Builds the message for products whose instances match different rules; only this message
        /// also receives the mapping profile.
        /// </summary>
        string CreateProductsWithInstancesMatchingDifferentRulesMessage(ConstantList<ProductWithInstancesMatchingDifferentRules> productsWithInstancesMatchingDifferentRules,
            IIfcMappingProfile mappingProfile);

        /// <summary>
        /// Builds the message for single instances that match several rules at once.
        /// </summary>
        string CreateInstancesMatchingMultipleRulesMessage(ConstantList<InstancesMatchingMultipleRules> instancesMatchingMultipleRules);
    }
}
