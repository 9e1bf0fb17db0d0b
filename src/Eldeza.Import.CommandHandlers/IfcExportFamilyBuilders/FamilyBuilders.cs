/*
 * Bundles a product families builder and an instance families builder into one immutable record.
 */
namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed record FamilyBuilders(IProductFamiliesBuilder Product, IInstanceFamiliesBuilder Instance);
