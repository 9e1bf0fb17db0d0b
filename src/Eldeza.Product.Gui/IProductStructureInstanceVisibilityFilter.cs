using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Product.Gui
{
    /// <summary>
    /// Tells which product instances the product structure tree shows.
    /// </summary>
    public interface IProductStructureInstanceVisibilityFilter
    {
        bool IsVisible(IProductInstanceGuiDescriptor instanceDescriptor);
    }
}
