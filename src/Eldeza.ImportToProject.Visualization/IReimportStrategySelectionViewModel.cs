using System.Windows.Input;
using Eldeza.Cloning.Data;

namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Модель представления окна, выбирающего стратегию перезагрузки.
    /// </summary>
    public interface IReimportStrategySelectionViewModel
    {
        ICommand OnCleanReimport { get; }

        ICommand OnRestore { get; }

        ICommand OnCancel { get; }

        /// <summary>
        /// Null until a strategy is chosen.
        /// </summary>
        ReimportStrategy? ReimportStrategy { get; }
    }
}
