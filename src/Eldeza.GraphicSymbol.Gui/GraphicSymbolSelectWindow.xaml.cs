/*
 * Code-behind for the graphic symbol selection window. It binds the given view model as the data
 * context, loads the stored window settings on construction and saves them back when the window
 * closes. It also cancels the double-click action while nothing is selected.
 */
using System;
using Eldeza.GraphicSymbol.Gui.UserData;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.Guard;
using System.Windows;
using System.Windows.Interactivity;

namespace Eldeza.GraphicSymbol.Gui
{
    public sealed partial class GraphicSymbolSelectWindow
    {
        private readonly IConcurrentUserDataManager _userDataManager;

        /// <summary>
        /// Инициализирует экземпляр <see cref="GraphicSymbolSelectWindow"/> для заданной <see cref="IConcurrentGraphicSymbolSelectViewModel"/>
        /// и заданного <see cref="userDataManager"/>.
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="userDataManager"></param>
        public GraphicSymbolSelectWindow(IConcurrentGraphicSymbolSelectViewModel viewModel, IConcurrentUserDataManager userDataManager)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

            _userDataManager = userDataManager;
            // Falls back to default settings with a category tree width of 290 when none are
            // stored, so Settings is never null.
            Settings = _userDataManager.GetGraphicSymbolSelectWindowSettings() ?? new GraphicSymbolSelectWindowSettings { CategoriesTreeListBoxWidth = 290 };
            InitializeComponent();
            DataContext = viewModel;
            Closed += OnClosed;
        }

        /// <summary>
        /// Возвращает настройки, связанные с окном выбора графического изображения.
        /// </summary>
        public GraphicSymbolSelectWindowSettings Settings { get; }

        private void OnClosed(object sender, System.EventArgs e)
        {
            // Writes the same Settings object back, so changes made to it while the window was
            // open are persisted.
            _userDataManager.SetGraphicSymbolSelectWindowSettings(Settings);
        }

        private void OnDoubleClickPreviewInvoke(object sender, PreviewInvokeEventArgs e)
        {
            // The action goes through when the data context is not the expected view model or a
            // symbol is already selected; only an empty selection cancels it below.
            if (!(DataContext is IConcurrentGraphicSymbolSelectViewModel viewModel) || viewModel.SelectedGraphicSymbolData != null)
            {
                return;
            }

            if (e != null)
            {
                e.Cancelling = true;
            }
        }
    }
}
