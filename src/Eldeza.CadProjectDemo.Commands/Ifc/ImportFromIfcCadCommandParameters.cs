/*
 * Menu command parameters naming the product that an IFC import targets.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

public sealed record ImportFromIfcCadCommandParameters(ProductId ImportTargetProductId) : IMenuCommandParameters;
