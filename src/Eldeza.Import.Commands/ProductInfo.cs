/*
 * Pairs a product id with a name; IfcMappingProfilesByVersion lists profiles as these.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.Commands;

public sealed record ProductInfo(
  ProductId Id,
  string Name);
