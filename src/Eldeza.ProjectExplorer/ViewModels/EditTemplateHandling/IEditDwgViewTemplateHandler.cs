using System.Threading.Tasks;
using Eldeza.Editor.Basic.Events;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

/// <summary>
/// Opens the editor of a drawing view template from its product item, or from a command with the template's data.
/// </summary>
public interface IEditDwgViewTemplateHandler : IEditTemplateHandler
{
    /// <summary>
    /// Opens the editor with the template's loaded data and the layout to select first.
    /// </summary>
    Task ExecuteAsync(ProductId templateId, DwgViewTemplateWithFamilyFacadeDatas viewTemplateWithFamilyFacadesData,
        ProductInstanceId selectedLayoutId);
}
