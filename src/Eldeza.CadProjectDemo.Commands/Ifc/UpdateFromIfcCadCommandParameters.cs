/*
 * Carries the aggregating product id from the context menu to the UpdateModelFromIFC CAD command.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public sealed record UpdateFromIfcCadCommandParameters(ProductId IfcAggregatingProductId) :
    IMenuCommandParameters;
