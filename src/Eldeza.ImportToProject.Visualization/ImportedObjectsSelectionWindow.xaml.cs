using System.Windows;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Prisarix.Common.Guard;
 
namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Окно выбора импортируемых объектов в проект.
    /// </summary>
    public sealed partial class ImportedObjectsSelectionWindow : Window
    {
        /// <summary>
        /// Окно выбора импортируемых объектов в проект.
        /// </summary>
        public ImportedObjectsSelectionWindow(IImportedObjectsSelectionViewModel<ImportedObjectDescription>  importedObjectsSelectionViewModel)
        {
            Guard.ThrowIf.Argument.IsNull(importedObjectsSelectionViewModel, nameof(importedObjectsSelectionViewModel));
            
            // DataContext is set before InitializeComponent so that bindings created while the
            // XAML loads resolve against the view model at once.
            DataContext = importedObjectsSelectionViewModel;
            
            InitializeComponent();
        }
    }
}
