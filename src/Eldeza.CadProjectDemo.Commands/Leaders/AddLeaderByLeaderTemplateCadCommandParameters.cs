namespace Eldeza.CadProjectDemo.Commands.Leaders;

/// <summary>
///     The add leader by template cad command parameters.
/// </summary>
/// <param name="SelectedTemplateViewId">
///     The selected template view id.
/// </param>
public sealed record AddLeaderByLeaderTemplateCadCommandParameters(Eldeza.ModelsRepository.DataProvider.ViewId SelectedTemplateViewId) : Eldeza.CadContextMenu.MenuCommandParameters.IMenuCommandParameters;
