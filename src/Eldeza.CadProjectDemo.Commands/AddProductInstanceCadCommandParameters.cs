/*
 * Carries the product picked in the context menu to the CAD command, which pops it on invocation.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands;

public sealed record AddProductInstanceCadCommandParameters(ProductId ProductToInsertId)
   : IMenuCommandParameters;
