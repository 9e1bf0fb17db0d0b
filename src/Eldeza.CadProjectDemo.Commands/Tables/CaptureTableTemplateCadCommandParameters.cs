/*
 * Menu parameters carrying the product id whose table template is captured.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Tables;

public sealed record CaptureTableTemplateCadCommandParameters(ProductId TableViewProfileId) : IMenuCommandParameters;
