// Stands in for PropertyItemCommands of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System.Windows.Input;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Commands
{
    /// <summary>
    /// The commands a property grid row answers.
    /// </summary>
    public static class PropertyItemCommands
    {
        /// <summary>
        /// The routed command is made on the first use of a command, so a caller that only names the class loads no WPF
        /// type.
        /// </summary>
        static PropertyItemCommands()
        {
            ResetValue = new RoutedCommand();
        }

        /// <summary>
        /// Sets the row's property back to its default value (a routed command).
        /// </summary>
        public static ICommand ResetValue { get; }
    }
}
