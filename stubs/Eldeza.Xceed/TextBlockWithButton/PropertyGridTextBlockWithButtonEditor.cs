// Stands in for PropertyGridTextBlockWithButtonEditor of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
namespace Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation
{
    /// <summary>
    /// The text with a button as the property grid shows it.
    /// </summary>
    public class PropertyGridTextBlockWithButtonEditor : TextBlockWithButton
    {
    }
}
