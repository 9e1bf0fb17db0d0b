/*
 * Hosts the dialog for choosing a reimport strategy and binds its XAML to the given view model,
 * which must not be null.
 */
using System.Windows;
using Prisarix.Common.Guard;
 
namespace Eldeza.ImportToProject.Visualization
{
    /// <summary> 
    /// Окно выбора стратегии перезагрузки
    /// </summary>
	public sealed partial class ReimportStrategySelectionWindow : Window
	{
        /// <summary>
        /// Окно выбора стратегии перезагрузки
        /// </summary>
		public ReimportStrategySelectionWindow(IReimportStrategySelectionViewModel reimportStrategySelectionViewModel)
		{
            Guard.ThrowIf.Argument.IsNull(reimportStrategySelectionViewModel, nameof(reimportStrategySelectionViewModel));
            
            // DataContext is assigned before the XAML loads, so bindings find the view model as
            // soon as they are created.
            DataContext = reimportStrategySelectionViewModel;
            
            InitializeComponent();
		}
	}
}
