using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems.ProductTemplateHandling;

/// <summary>
/// Opens the editor of a template product (view template, table view profile, ...) that a product item stands for.
/// </summary>
public interface IEditTemplateHandler
{
    /// <summary>
    /// Whether the item is a template this handler edits.
    /// </summary>
    bool CanExecute(ProductItem item);

    /// <summary>
    /// Opens the editor of the template.
    /// </summary>
    Task ExecuteAsync(ProductId templateId);
}
