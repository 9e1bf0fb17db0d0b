/*
 * Pairs a product instance identifier with its name in an immutable record.
 */
namespace Eldeza.Import.Commands;

using Eldeza.ModelsRepository.DataProvider;


public sealed record ProductInstanceInfo (ProductInstanceId Id, string Name);
