/*
 * Pairs a product with the construction fix offered for it.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientLogic;

readonly record struct ConstructionFixRequest(ProductId ProductId, ConstructionFix Fix);
