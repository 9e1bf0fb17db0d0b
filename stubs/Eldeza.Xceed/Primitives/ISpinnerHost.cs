// Stands in for ISpinnerHost of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
namespace Eldeza.Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>
    /// A control with a spinner that may take the mouse wheel for itself.
    /// </summary>
    public interface ISpinnerHost
    {
        /// <summary>
        /// Whether the spinner takes the mouse wheel now.
        /// </summary>
        bool CanSpinOnMouseWheel();
    }
}
