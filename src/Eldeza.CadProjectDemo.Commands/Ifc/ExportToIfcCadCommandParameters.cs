/*
 * Carries the product id of the model to export as menu command parameters.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public sealed record ExportToIfcCadCommandParameters(ProductId ExportTargetProductId) : IMenuCommandParameters
{
}
