using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels
{
    /// <summary>
    /// The trace choice window's view model, as the manual routing view model uses it (written from
    /// <see cref="SelectTraceViewModel"/> and its callers: the first commit holds no contract; public, as the window that takes it is).
    /// </summary>
    public interface ISelectTraceViewModel
    {
        /// <summary>
        /// The product chosen in the window; null when none is chosen.
        /// </summary>
        IDataCacheEntry<IProductData>? SelectedProduct { get; }

        /// <summary>
        /// Narrows the offered traces to the products the filter allows, and clears the size filters.
        /// </summary>
        void SetProductFilter(IRoutedProductFilter productFilter);
    }
}
