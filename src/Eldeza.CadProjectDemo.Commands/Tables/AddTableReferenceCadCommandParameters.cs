/*
 * Carries the source view id and its table view data from the project explorer menu to the
 * add-table-reference command.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
namespace Eldeza.CadProjectDemo.Commands.Tables;

public sealed record AddTableReferenceCadCommandParameters(
    ViewId SourceViewId,
    ITableViewData SourceViewData) : IMenuCommandParameters;
