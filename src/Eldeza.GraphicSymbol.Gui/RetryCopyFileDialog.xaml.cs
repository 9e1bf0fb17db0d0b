/*
 * Code-behind for the retry copy file dialog; it only loads the components defined in markup.
 */
using System.Windows;

namespace Eldeza.GraphicSymbol.Gui
{
    public sealed partial class RetryCopyFileDialog
    {
        /// <summary>
        /// Инициализирует экземпляр <see cref="RetryCopyFileDialog"/>.
        /// </summary>
        public RetryCopyFileDialog()
        {
            InitializeComponent();
        }
    }
}
