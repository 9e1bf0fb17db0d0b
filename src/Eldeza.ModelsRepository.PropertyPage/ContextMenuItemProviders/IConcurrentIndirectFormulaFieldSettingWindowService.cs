using System.Threading.Tasks;
using Eldeza.Product.Gui;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
    /// <summary>
    /// Shows the window that sets a template's property formula on other instances.
    /// </summary>
    internal interface IConcurrentIndirectFormulaFieldSettingWindowService
    {
        /// <summary>
        /// False when the data for the window could not be had, so the window was not shown.
        /// </summary>
        Task<bool> TryShowAsync(SingleFamilyProperty property);
    }
}
