/*
 * Immutable record pairing a product with a constant list of
 * ProductInstancesMatchingClassTranslationRule entries; equality compares both members.
 */
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers;

internal sealed record ProductWithInstancesMatchingDifferentRules(IReadOnlyProduct Product, ConstantList<ProductInstancesMatchingClassTranslationRule> InstancesMatchingRules);
