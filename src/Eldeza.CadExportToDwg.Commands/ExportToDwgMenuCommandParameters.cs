/*
 * Carries the chosen view's id and its DWG view data from the context menu to the export command.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadExportToDwg.Commands;
internal sealed record ExportToDwgMenuCommandParameters(ViewId ViewId, ISpaceDwgViewData ViewData) : IMenuCommandParameters;
